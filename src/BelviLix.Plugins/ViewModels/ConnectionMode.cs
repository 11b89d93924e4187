namespace BelviLix.Plugins.ViewModels
{
    /// <summary>
    /// What a connector asks its dimensioning program to do.
    /// </summary>
    public enum ConnectionMode
    {
        NewProduct,
        Modify,
        DimensioningFromAutoCAD,
        UpdateFromAutoCAD,
        IFC
    }

    /// <summary>
    /// What the install dialog does with the units it lists.
    /// </summary>
    public enum InstallViewMode
    {
        Add
    }
}
