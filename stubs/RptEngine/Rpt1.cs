// Stand-in for RptEngine, an outside library that is served nowhere: it only receives and counts
// the Start and Update calls that the project's Rpt script forwards.
namespace RptEngine
{
    public static class Rpt1
    {
        public static int starts, updates;
        public static void Start() { starts++; }
        public static void Update() { updates++; }
    }
}
