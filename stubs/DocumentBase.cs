// 替身: 报表程序外壳的报表画面基类。外壳创建画面, 调用 SetUp(dicParamater) 后显示它。
using System.Collections.Generic;
using System.Windows.Controls;

namespace ReflectionStudio.Components.UserControls
{
    /// <summary>
    /// 报表画面基类
    /// </summary>
    public class DocumentBase : UserControl
    {
        /// <summary>
        /// 设置画面参数
        /// </summary>
        public virtual void SetUp(Dictionary<string, object> dicParamater)
        {
        }
    }
}
