namespace Autodesk.Aec.Building.Plumbing.DatabaseServices
{
    /// <summary>
    /// Whom a fixture serves. A fixture unit row carries one, and == tells rows apart by it.
    /// </summary>
    public enum Occupancy
    {
        Private,
        Public
    }
}
