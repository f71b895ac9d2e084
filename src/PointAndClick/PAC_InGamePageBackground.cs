/*
 * Holds only a private Move flag and defines no behavior.
 */
using UnityEngine;


namespace PointAndClick
{
    


    public class PAC_InGamePageBackground : MonoBehaviour
    {
        bool Move;
    }

}
