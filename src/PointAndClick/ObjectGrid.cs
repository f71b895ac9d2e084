/*
 * While Activate is set, casts a 2D ray each frame from the object along its forward direction. If
 * the first hit is a MapGrid with no SetObject, that grid is kept in CrashGrid and its Activate is
 * switched on.
 */
using UnityEngine;


namespace PointAndClick
{

    public class ObjectGrid : MonoBehaviour
    {
        public bool Activate;
        public MapGrid CrashGrid;

        private void Update()
        {
            if (Activate)
            {
                // CrashGrid is cleared first, so it stays null on any frame without a free grid
                // hit.
                CrashGrid = null;
                Debug.DrawRay(transform.position, transform.forward * 3000, Color.red);
                var hit = Physics2D.Raycast(transform.position, transform.forward * 3000);
                if (hit)
                {
                    if (hit.transform.GetComponent<MapGrid>())
                    {
                        if (hit.transform.GetComponent<MapGrid>().SetObject == null)
                        {
                            CrashGrid = hit.transform.GetComponent<MapGrid>();
                            hit.transform.GetComponent<MapGrid>().Activate = true;
                        }
                    }

                }
            }
        }


    }

}
