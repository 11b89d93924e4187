using MagiCom;

namespace BelviLix.Plugins.AutoCAD.BL.Utils
{
    /// <summary>
    /// What the plug-ins ask of the BelviLix host itself.
    /// </summary>
    public class MagiComUtils
    {
        private static MagiComUtils instance;

        private MagiComUtils()
        {
        }

        public static MagiComUtils GetMagiComUtilsInstance()
        {
            if (instance == null)
            {
                instance = new MagiComUtils();
            }
            return instance;
        }

        /// <summary>
        /// True when BelviLix is loaded in at least the given version (yyyymmdd, such as 20130400).
        /// </summary>
        public bool IsBelviLixLoaded(int version)
        {
            return MagiApplication.Version != 0 && MagiApplication.Version >= version;
        }
    }
}
