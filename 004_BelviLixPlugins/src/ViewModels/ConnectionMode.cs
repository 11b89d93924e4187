namespace BelviLix.Plugins.ViewModels
{
    /// <summary>
    /// What a connector asks its dimensioning program to do.
    /// </summary>
    public enum ConnectionMode
    {
        NewProduct,
        Modify
    }
}
