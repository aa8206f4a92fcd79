/*
 * Supplies a fixed wait timeout of 15 through a getter rather than a const.
 */
namespace SeldaNix.OutlookIntegrator.Managers {
    public static class OutlookManagerConstants {
        public static int WaitOutlookTimeout { get { return (15); } }
    }
}
