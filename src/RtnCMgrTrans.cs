namespace IXVEVO.Vision.Utils.MgrTran
{
    /// <summary>
    /// Return code for Builder
    /// <para>Contains the code of Utilities assembly</para>
    /// <para>Description is defined by the class that ends in "Err"</para>
    /// </summary>
    public static class RtnCMgrTrans
    {
        /// <summary>
        /// Returns the class prefix for 
        /// </summary>
        public static int Code { get { return 28000; } }
    }
}
