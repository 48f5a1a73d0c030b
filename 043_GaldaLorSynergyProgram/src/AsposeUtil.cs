namespace GaldaLor.Synergy.Program
{
    /// <summary>
    /// Sets up the document library (Aspose) at start-up, while the splash screen shows "Starting
    /// Aspose components". The licence set-up belongs to the real library; the stand-in library this
    /// build uses has no licence to apply, so nothing is set up here.
    /// </summary>
    public class AsposeUtil
    {
        private static readonly AsposeUtil instance = new AsposeUtil();

        private AsposeUtil() { }

        public static AsposeUtil Instance
        {
            get { return instance; }
        }

        public void Initialize()
        {
        }
    }
}
