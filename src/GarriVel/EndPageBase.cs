/*
 * Declares an empty plain class in the GarriVel namespace.
 */
using UnityEngine;

namespace GarriVel
{
    public class EndPageBase
    {
    }
}
