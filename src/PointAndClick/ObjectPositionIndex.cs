namespace PointAndClick
{
    /// <summary>
    /// Which group of the in-game page an object belongs to, stored as ObjectData.ObjectType.
    /// </summary>
    public enum ObjectPositionIndex
    {
        Plant,
        Animal,
        Decoration,
        Terrain
    }
}
