/*
 * Holds the shared list of heights that WeatherKindConverter offers as choices.
 */
namespace nwpProfiler
{
    public static class ListData
    {
        //共用的列表
        //等值线显示高度
         public static string[] arrayHeight;
        
    }
}
