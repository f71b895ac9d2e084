/*
 * In-game page with no behaviour beyond Page; its Start and Update are empty.
 */
using UnityEngine;

namespace GarriVel
{
    public class InGamePage : Page
    {


        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
