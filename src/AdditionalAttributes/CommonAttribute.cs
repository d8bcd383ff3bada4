/*
 * Declares two WPF attached properties on CommonAttribute: a bool wait flag that defaults to false
 * and a string wait text that defaults to null. The static Get/Set pairs follow WPF's
 * attached-property pattern, which lets XAML and code read and write them on any DependencyObject.
 */
using System.Windows;

namespace Infrastructure.AdditionalAttributes
{
    public class CommonAttribute
    {
        /// <summary>
        /// 等待效果Dependency属性  添加至根节点
        /// </summary>
        public static readonly DependencyProperty IsWaitProperty =
            DependencyProperty.RegisterAttached("IsWait", typeof(bool), typeof(CommonAttribute), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// 等待效果Text文本提示
        /// </summary>
        public static readonly DependencyProperty IsWaitTextProperty =
            DependencyProperty.RegisterAttached("IsWaitText", typeof (string), typeof (CommonAttribute), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// 是否等待
        /// </summary>
        /// <param name="dpo"></param>
        /// <returns></returns>
        public static bool GetIsWait(DependencyObject dpo)
        {
            // The unboxing cast gets a bool even when nothing was set, because the registered
            // default is false.
            return (bool)dpo.GetValue(CommonAttribute.IsWaitProperty);
        }

        public static void SetIsWait(DependencyObject dpo,bool value)
        {
            dpo.SetValue(CommonAttribute.IsWaitProperty, value);
        }

        /// <summary>
        /// 等待文本提示
        /// </summary>
        /// <param name="dpo"></param>
        /// <returns></returns>
        public static string GetIsWaitText(DependencyObject dpo)
        {
            // Returns null for any object whose text was never set, because null is the registered
            // default.
            return (string)dpo.GetValue(CommonAttribute.IsWaitTextProperty);
        }

        public static void SetIsWaitText(DependencyObject dpo, string value)
        {
            dpo.SetValue(CommonAttribute.IsWaitTextProperty, value);
        }
    }
}
