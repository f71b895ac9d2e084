/*
 * After base initialization, re-initializes every registered TextSetElements entry so its text
 * matches the current language. Entries that Unity reports as null or destroyed are removed from
 * the list along the way.
 */
using GarriVel;
using UnityEngine;
namespace PointAndClick
{
    public class PointAndClickTextManager : TextManager
    {
        public override void Initialized()
        {
            base.Initialized();

            for(int i = 0; i < TextSetElements.Count; i++)
            {
                if (TextSetElements[i])
                {
                    TextSetElements[i].Initialize();
                }
                else
                {
                    TextSetElements.RemoveAt(i);
                    // RemoveAt shifts the next entry into slot i; stepping back means that entry
                    // is still visited.
                    i--;
                }
            }
        }
    }
}
