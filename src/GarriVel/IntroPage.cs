/*
 * Intro-screen page that adds nothing to Page's fade handling.
 */
using UnityEngine;

namespace GarriVel
{
    public class IntroPage : Page
    {

    }
}
