/*
 * Shows one of three stacked images (normal, pressed, disabled) inside a button, and chooses which
 * one is visible from the IsEnabled and IsPressed dependency properties. When the control loads,
 * it binds those two properties to the nearest RadioButton ancestor (its IsEnabled and IsChecked)
 * or, failing that, to the nearest ButtonBase ancestor (its IsEnabled and IsPressed). Setting
 * NormalButton also fills the pressed and disabled images by looking for "-down" and "-off"
 * variants of the same file name among the compiled resources of the TalnoZa.Style assembly. If no
 * variant is found, the normal image is reused. The list of resource names is read once and cached
 * in a static field that every instance shares.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;

#endregion

namespace TalnoZa.Controls
{
    /// <summary>
    /// Logique d'interaction pour XfeTriStateImage.xaml
    /// </summary>
    public partial class XfeTriStateImage
    {
        #region Constructors (1) 

            /// <summary>
                /// Initializes a new instance of the <see cref="XfeTriStateImage"/> class.
                /// </summary>
        public XfeTriStateImage()
        {
            // Builds the elements declared in the XAML, including the Normal, Pressed and Disabled
            // images whose Visibility and Source the callbacks below change.
            InitializeComponent();
            // The ancestor bindings are made on Loaded rather than here, because the ancestor
            // buttons are only reachable once the control sits in the tree.
            Loaded += XfeTriStateImage_Loaded;
        }

        #endregion Constructors 

        #region Properties (6) 

            /// <summary>
                /// Gets or sets the is enabled property.
                /// </summary>
                /// <value>The is enabled property.</value>
        public bool IsEnabled
        {
            // Registered with a default of true, so a control with no binding behaves as enabled.
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }


        /// <summary>
        /// Gets or sets the is pressed property.
        /// </summary>
        /// <value>The is pressed property.</value>
        public bool IsPressed
        {
            // Registered with a default of false. Its change callback swaps the visible image
            // between Pressed and Normal.
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }


        /// <summary>
        /// Gets or sets the normal button property.
        /// </summary>
        /// <value>The normal button property.</value>
        public BitmapSource NormalButton
        {
            // Assigning this drives the derivation of the pressed and disabled images in
            // NormalButtonPropertyChanged.
            get { return (BitmapSource)GetValue(NormalButtonProperty); }
            set { SetValue(NormalButtonProperty, value); }
        }


        /// <summary>
        /// Gets or sets the pressed button property.
        /// </summary>
        /// <value>The pressed button property.</value>
        public BitmapSource PressedButton
        {
            // While this stays null, NormalButtonPropertyChanged fills the Pressed image from a
            // "-down" resource or from the normal image.
            get { return (BitmapSource)GetValue(PressedButtonProperty); }
            set { SetValue(PressedButtonProperty, value); }
        }


        public BitmapSource DisabledButton
        {
            // While this stays null, NormalButtonPropertyChanged fills the Disabled image from an
            // "-off" resource or from the normal image.
            get { return (BitmapSource)GetValue(DisabledButtonProperty); }
            set { SetValue(DisabledButtonProperty, value); }
        }

        #endregion Properties 

        #region Methods (6) 

            // Private Methods (3) 

                /// <summary>
                    /// Disableds the button property changed.
                    /// </summary>
                    /// <param name="d">The d.</param>
                    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void DisabledButtonPropertyChanged(
          DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var triStateButton = (XfeTriStateImage)d;
                var newValue = (BitmapSource)e.NewValue;

            }
            catch (Exception exp)
            {
                ExceptionHelper.HandleException(exp);
            }
        }

                /// <summary>
                    /// Presseds the button property changed.
                    /// </summary>
                    /// <param name="d">The d.</param>
                    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void PressedButtonPropertyChanged(
          DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var triStateButton = (XfeTriStateImage)d;
                var newValue = (BitmapSource)e.NewValue;

            }
            catch (Exception exp)
            {
                ExceptionHelper.HandleException(exp);
            }
        }

                /// <summary>
                    /// Determines whether the specified project file exists.
                    /// </summary>
                    /// <param name="resourceName">Filename of the resource.</param>
                    /// <returns><c>true</c> if the specified project file exists; otherwise, <c>false</c>.</returns>
        private static bool ResourceExists(string resourceName)
        {
            // The names are read on the first call only. Later calls from any instance reuse the
            // cached list.
            if (_resourceNames == null)
            {
                TraceHelper.WriteInfo("Load resources");
                // Uses the assembly that defines TalnoZa.Style.Strings, which is the same assembly
                // the pack URIs in NormalButtonPropertyChanged point to.
                var assembly = Assembly.GetAssembly(typeof(TalnoZa.Style.Strings));
                // WPF stores compiled XAML and image resources in a manifest resource named
                // "<assembly name>.g.resources", with lower-case keys such as "images/save.png".
                var resourceFilename = assembly.GetName().Name + ".g.resources";
                TraceHelper.WriteInfo("Load resources " + resourceFilename);
                using (var stream = assembly.GetManifestResourceStream(resourceFilename))
                using (var reader = new ResourceReader(stream))
                    _resourceNames = reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToList();
            }
            // Lower-cases the request to match the stored keys, so "Images/Save-off.png" and
            // "images/save-off.png" both match. The check is a linear scan of the list.
            return _resourceNames.Contains(resourceName.ToLower());
        }
    

                /// <summary>
                    /// Handles the Loaded event of the XfeTriStateImage control.
                    /// </summary>
                    /// <param name="sender">The source of the event.</param>
                    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void XfeTriStateImage_Loaded(object sender, EventArgs e)
        {
            try
            {
                // Without a parent, no ancestor can be found yet, so the handler stays subscribed
                // and tries again on the next Loaded event.
                if (Parent == null)
                {
                    return;
                }

                // Unsubscribes before binding, so the bindings are made only once even if the
                // control is unloaded and loaded again. If no ancestor button is found below,
                // nothing is bound, and the handler is still not called again.
                Loaded -= XfeTriStateImage_Loaded;
                // RadioButton is checked first because it also derives from ButtonBase; its
                // IsChecked, not its IsPressed, is what should keep the pressed image showing.
                var radioButton = this.FindAncestor<RadioButton>();
                if (radioButton != null)
                {
                    Binding isEnabledBinding = new Binding("IsEnabled")
                    {
                        Source = radioButton
                    };
                    SetBinding(IsEnabledProperty, isEnabledBinding);
                    
                    // Binds IsPressed to IsChecked, so a selected radio button keeps showing the
                    // pressed image after the mouse is released.
                    Binding isPressedBinding = new Binding("IsChecked")
                    {
                        Source = radioButton
                    };
                    SetBinding(IsPressedProperty, isPressedBinding);
                }
                else
                {
                    // For any other button, the image follows the momentary IsPressed state
                    // instead.
                    var buttonControl = this.FindAncestor<ButtonBase>();
                    if (buttonControl == null)
                    {
                        return;
                    }
                    Binding isEnabledBinding = new Binding("IsEnabled")
                                                   {
                                                       Source = buttonControl,
                                                       Mode = BindingMode.OneWay
                                                   };
                    // Important constructeur pas reindenter
                    SetBinding(IsEnabledProperty, isEnabledBinding);
                    // OneWay binding is used because ButtonBase.IsPressed is read-only to outside
                    // code.
                    Binding isPressedBinding = new Binding("IsPressed")
                                                   {
                                                       Source = buttonControl,
                                                       Mode = BindingMode.OneWay
                                                   };
                    SetBinding(IsPressedProperty, isPressedBinding);
                }
            }
            catch (Exception exp)
            {
                ExceptionHelper.HandleException(exp);
            }
        }
                /// <summary>
                    /// Buttons the property changed.
                    /// </summary>
                    /// <param name="d">The d.</param>
                    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void IsEnabledPropertyChanged(
          DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var triStateButton = (XfeTriStateImage)d;
                var newValue = (bool)e.NewValue;
                // When the control is enabled again, it restores whichever of the pressed and
                // normal images matches the current IsPressed value.
                if (newValue)
                {
                    triStateButton.Disabled.Visibility = Visibility.Hidden;
                    triStateButton.Pressed.Visibility = triStateButton.IsPressed ? Visibility.Visible : Visibility.Hidden;
                    triStateButton.Normal.Visibility = triStateButton.IsPressed ? Visibility.Hidden : Visibility.Visible;
                    
                }
                else
                {
                    // When disabled, only the disabled image is visible, whatever IsPressed is.
                    triStateButton.Disabled.Visibility = Visibility.Visible;
                    triStateButton.Pressed.Visibility = Visibility.Hidden;
                    triStateButton.Normal.Visibility = Visibility.Hidden;
                   
                }
                
            }
            catch (Exception exp)
            {
                ExceptionHelper.HandleException(exp);
            }
        }
                /// <summary>
                    /// Buttons the property changed.
                    /// </summary>
                    /// <param name="d">The d.</param>
                    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void IsPressedPropertyChanged(
          DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var triStateButton = (XfeTriStateImage)d;
                var newValue = (bool)e.NewValue;
                // The Disabled image is hidden on every IsPressed change, so exactly one of the
                // Pressed and Normal images ends up visible.
                triStateButton.Disabled.Visibility = Visibility.Hidden;

                if (newValue)
                {
                    triStateButton.Pressed.Visibility = Visibility.Visible;
                    triStateButton.Normal.Visibility = Visibility.Hidden;
                }
                else
                {
                    triStateButton.Pressed.Visibility = Visibility.Hidden;
                    triStateButton.Normal.Visibility = Visibility.Visible;
                }
            }
            catch (Exception exp)
            {
                ExceptionHelper.HandleException(exp);
            }
        }
                /// <summary>
                    /// Normals the button property changed.
                    /// </summary>
                    /// <param name="d">The d.</param>
                    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void NormalButtonPropertyChanged(
          DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var triStateButton = (XfeTriStateImage)d;
                var newValue = (BitmapSource)e.NewValue;
                
                // If the new value is null, ToString on the next line throws. The outer catch
                // handles it, with Normal.Source already cleared.
                triStateButton.Normal.Source = newValue;
                var sb = newValue.ToString();
                sb = Path.GetFileName(sb);
                sb = sb.Split('.')[0];
                // The disabled image is derived only when no explicit DisabledButton has been set.
                if (triStateButton.DisabledButton == null)
                {

                    BitmapImage img = null;
                    try
                    {
                        Uri uri;
                        // Both the URI and the resource lookup must succeed. Checking the cached
                        // names first keeps BitmapImage from being created for a file that is not
                        // there; for "save", the name looked up is "images/save-off.png".
                        if (Uri.TryCreate("pack://application:,,,/TalnoZa.Style;component/Images/" + sb + "-off.png",
                                          UriKind.Absolute, out uri) && ResourceExists("images/" + sb + "-off.png"))
                        {
                            img = new BitmapImage(uri);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.HandleException(ex);
                    }
                    // Without an "-off" variant, the disabled state shows the normal image
                    // unchanged.
                    triStateButton.Disabled.Source = img ?? newValue;
                }
                // This follows the same rule as the disabled branch above, using the "-down"
                // suffix and the explicit PressedButton value.
                if (triStateButton.PressedButton == null)
                {
                    BitmapImage img = null;
                    try
                    {
                        Uri uri;
                        if (Uri.TryCreate("pack://application:,,,/TalnoZa.Style;component/Images/" + sb + "-down.png", UriKind.Absolute, out uri) && ResourceExists("images/" + sb + "-down.png"))
                        {
                            img = new BitmapImage(uri);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.HandleException(ex);
                    }
                    // Without a "-down" variant, pressing the button does not change what is
                    // shown.
                    triStateButton.Pressed.Source = img ?? newValue;
                }
            }
            catch (Exception exp)
            {
                ExceptionHelper.HandleException(exp);
            }
        }

        #endregion Methods 

        #region Fields (6) 

            /// <summary>
                /// The disabled button property
                /// </summary>
        public static readonly DependencyProperty DisabledButtonProperty;

        /// <summary>
        /// The is enabled property
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty;

        /// <summary>
        /// The is pressed property
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty;

        /// <summary>
        /// The normal button property
        /// </summary>
        public static readonly DependencyProperty NormalButtonProperty;

        /// <summary>
        /// The pressed button property
        /// </summary>
        public static readonly DependencyProperty PressedButtonProperty;

        /// <summary>
        /// The resource names
        /// </summary>
        private static IEnumerable<string> _resourceNames;

        #endregion Fields 

        /// <summary>
        /// Initializes the <see cref="XfeTriStateImage" /> class.
        /// </summary>
        static XfeTriStateImage()
        {
            // Image Predefinie
            var normalButtonsPropertyMetadata = new FrameworkPropertyMetadata(null, NormalButtonPropertyChanged);
            // Each property is registered with a callback. WPF calls it only when the value
            // changes, so the default values alone never run the visibility logic.
            NormalButtonProperty = DependencyProperty.Register(
                "NormalButton", typeof(BitmapSource), typeof(XfeTriStateImage), normalButtonsPropertyMetadata);
            var pressedButtonsPropertyMetadata = new FrameworkPropertyMetadata(null, PressedButtonPropertyChanged);
            PressedButtonProperty = DependencyProperty.Register(
                "PressedButton", typeof(BitmapSource), typeof(XfeTriStateImage), pressedButtonsPropertyMetadata);
            var disabledButtonsPropertyMetadata = new FrameworkPropertyMetadata(null, DisabledButtonPropertyChanged);
            DisabledButtonProperty = DependencyProperty.Register(
                "DisabledButton", typeof(BitmapSource), typeof(XfeTriStateImage), disabledButtonsPropertyMetadata);
            // A default of false means an unbound control starts in its unpressed state.
            var isPressedPropertyMetadata = new FrameworkPropertyMetadata(false, IsPressedPropertyChanged);
            IsPressedProperty = DependencyProperty.Register(
                "IsPressed", typeof(bool), typeof(XfeTriStateImage), isPressedPropertyMetadata);
            // A default of true means the Disabled image is shown only after IsEnabled is set or
            // bound to false.
            var isEnabledPropertyMetadata = new FrameworkPropertyMetadata(true, IsEnabledPropertyChanged);
            IsEnabledProperty = DependencyProperty.Register(
            "IsEnabled", typeof(bool), typeof(XfeTriStateImage), isEnabledPropertyMetadata);
        }
    }
}
