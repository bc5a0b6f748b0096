/*
 * Provides two process-wide lookups keyed by string, both starting empty: one holds values of any
 * type, the other integers.
 */
namespace AntennaCtrCenter.Classes
{
    public static class CParams
    {
        public static System.Collections.Generic.Dictionary<string, object> ParamsDic = new System.Collections.Generic.Dictionary<string, object>();
        public static System.Collections.Generic.Dictionary<string, int> ParamsIndexDic = new System.Collections.Generic.Dictionary<string, int>();
    }
}
