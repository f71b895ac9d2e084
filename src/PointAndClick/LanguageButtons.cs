/*
 * Button subclass with a private accessor for the global text manager. If TextManager.Get is null,
 * it first initializes the PointAndClickTextManager found in the scene, then returns
 * TextManager.Get cast to that type.
 */
using GarriVel;
using UnityEngine;

namespace PointAndClick
{
    public class LanguageButtons : BasicButton
    {
        PointAndClickTextManager PointAndClickTextManager
        {
            get
            {
                if (TextManager.Get == null)
                {
                    FindObjectOfType<PointAndClickTextManager>().Initialized();
                }
                return ((PointAndClickTextManager)TextManager.Get);
            }
        }
    }
}
