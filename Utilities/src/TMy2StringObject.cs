/*
 * Holds two strings given to the constructor; outside the assembly they are read-only, since only
 * its own code can reassign them.
 */
namespace Utilities
{
    public class TMy2StringObject
    {
        public TMy2StringObject(string s1, string s2)
        {
            FText1 = s1;
            FText2 = s2;
        }

        public string FText1
        {
            get;
            internal set;
        }

        public string FText2
        {
            get;
            internal set;
        }
    }
}
