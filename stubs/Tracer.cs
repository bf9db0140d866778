// 替身: 报表程序外壳的日志。错误写到标准错误输出。
using System;

namespace ReflectionStudio.Core.Events
{
    /// <summary>
    /// 日志
    /// </summary>
    public static class Tracer
    {
        /// <summary>
        /// 记录错误: 信息与异常都写到标准错误输出
        /// </summary>
        public static void Error(string strMessage, Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
            Console.Error.WriteLine(strMessage);
        }
    }
}
