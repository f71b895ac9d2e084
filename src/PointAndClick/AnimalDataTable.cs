/*
 * Unity asset that holds one BasicAnimalTable; DownMenu reads it through the game manager to pick
 * which slots to build.
 */
using UnityEngine;

namespace PointAndClick
{
    [CreateAssetMenu(fileName = "AnimalDataTable", menuName = "ScriptableObject/AnimalDataTable")]
    public class AnimalDataTable : ScriptableObject
    {
        public BasicAnimalTable TableData = new BasicAnimalTable();
    }
}
