/*
 * Holds a tilemap and a tile assigned in the Inspector, and has no per-frame behaviour.
 */
using UnityEngine;
using UnityEngine.Tilemaps;


public class Isometric_GridManager : MonoBehaviour
{

    public Tilemap map;

    public Tile SelectTile;

    // Update is called once per frame
    void Update()
    {
        
    }
}
