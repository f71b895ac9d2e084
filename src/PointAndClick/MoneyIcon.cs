/*
 * Declares MoneyIcon, a serializable class that has no members.
 */
using System;
using UnityEngine;
using TMPro;
using PointAndClick;

namespace PointAndClick
{
    [Serializable]
    public class MoneyIcon
    {

    }
}
