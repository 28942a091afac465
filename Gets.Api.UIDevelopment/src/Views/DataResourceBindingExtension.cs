/*
 * A XAML markup extension that gives the property it is set on the BindingTarget of a
 * DataResource, then writes new values into that property whenever the DataResource raises
 * Changed. ProvideValue records the target object and property from the XAML service provider. The
 * Changed handler later uses them to convert the new value to the property's type and assign it.
 * The DataResource setter moves the Changed subscription from the old resource to the new one, so
 * only the current resource updates the target.
 */
using Gets.CrosscuttingConcerns;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;

namespace Gets.Api.UIDevelopment.Views
{
    public class DataResourceBindingExtension : MarkupExtension
    {
        // ターゲットが持つプロパティの情報を保持するためのメンバ変数
        object targetObject;
        /// <summary>
        /// Holds either a DependencyProperty or a CLR PropertyInfo, depending on the target; both
        /// ProvideValue and the Changed handler test for each kind.
        /// </summary>
        object targetProperty;

        /// <summary>
        /// データバインド用のイベントを発生させ、
        /// 自動的に値を更新するDataResourceを取得・設定する
        /// </summary>
        public DataResource DataResource
        {
            get { return dataResource; }
            set
            {
                if (dataResource != value)
                {
                    // 登録されていたイベントハンドラを削除
                    if (dataResource != null)
                    {
                        // Removing with a new delegate works because delegate removal matches on
                        // target and method.
                        dataResource.Changed -= new EventHandler(dataResource_Changed);
                    }

                    dataResource = value;


                    // イベントハンドラを登録
                    if (dataResource != null)
                    {
                        dataResource.Changed += new EventHandler(dataResource_Changed);
                    }
                }
            }
        }
        DataResource dataResource;

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "ServiceProvider can't be null")]
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // DataResource must be set before XAML calls this. The default result is the
            // resource's current value; a null value is replaced below so the target gets a usable
            // first value.
            object result = this.DataResource.BindingTarget;


            // 自動的にバインド対象にデータを返すための処理
            IProvideValueTarget PropertyInfo = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));

            // プロパティを保存しておく
            targetObject = PropertyInfo.TargetObject;
            targetProperty = PropertyInfo.TargetProperty;



            if (this.DataResource.BindingTarget == null && targetProperty != null)
            {

                // プロパティの型に応じて初回実行のタイミングで返す値を変更
                PropertyInfo info = targetProperty as PropertyInfo;
                if (info != null)
                {
                    try
                    {
                        // A CLR property gets a fresh instance of its type, so an int property
                        // gets 0; a type without a parameterless constructor raises
                        // MissingMethodException, rethrown as GetsException.
                        result = Activator.CreateInstance(info.PropertyType);
                    }
                    catch (MissingMethodException ex)
                    {
                        throw new GetsException(ex.Message, ex);
                    }
                }
                DependencyProperty d = targetProperty as DependencyProperty;
                if (d != null)
                {
                    DependencyObject o = (DependencyObject)targetObject;
                    // For a dependency property the target's current value is returned, so a null
                    // resource leaves the target as it was.
                    result = o.GetValue(d);
                }
            }

            return result;
        }

        // 変わったデータの型を変更して返す処理
        static object Convert(object obj, Type toType)
        {
            object result;

            try
            {
                // Uses the current culture, so "3" becomes int 3; on InvalidCastException the
                // value itself is kept if it already fits the type, else null is used, while a
                // FormatException, as for "abc" to int, still propagates.
                result = System.Convert.ChangeType(obj, toType, CultureInfo.CurrentCulture);
            }
            catch (InvalidCastException)
            {
                result = toType.IsInstanceOfType(obj) ? obj : null;
            }

            return result;
        }



        /// <summary>
        /// 表示するデータの再バインド
        /// </summary>
        void dataResource_Changed(object sender, EventArgs e)
        {
            DataResource instance = (DataResource)sender;
            // Dependency properties are tried first, then CLR properties, and the value is
            // converted to the recorded property's type before it is assigned.
            DependencyProperty d = targetProperty as DependencyProperty;
            if (d != null)
            {
                DependencyObject o = (DependencyObject)targetObject;
                var t = Convert(instance.BindingTarget, d.PropertyType);
                o.SetValue(d, t);
            }
            else
            {
                PropertyInfo info = targetProperty as PropertyInfo;
                if (info != null)
                {
                    var t = Convert(instance.BindingTarget, info.PropertyType);
                    // The empty index array is passed because the target property is set as a
                    // non-indexed property.
                    info.SetValue(targetObject, t, new object[0]);
                }
            }

        }
    }
}
