/*
 * A WPF tab item that adds close and detach actions, both raised as bubbling routed events so that
 * an enclosing element can react to them. Clicks on the template's close and detach buttons, and a
 * middle-button press, lead into CloseTabMenuItem and DetachTabMenuItem. These raise their events
 * only when IsCloseable or IsDetachable is true, and both default to false. The detach event
 * carries the visual ancestor three levels up, cast to TabMenu, so handlers know which menu the
 * item left.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WpfRcp.Controls
{
    [TemplatePart(Name = PART_Detach, Type = typeof(Button))]
    [TemplatePart(Name = PART_Close, Type = typeof(Button))]
    public class TabMenuItem
        : TabItem
          , ITabMenuItem
    {

        /// <summary>
        /// Part names looked up in OnApplyTemplate; a template that lacks either part simply leaves
        /// that action without a button.
        /// </summary>
        private const string PART_Detach = "PART_Detach";
        private const string PART_Close = "PART_Close";

        public static readonly ResourceKey DetachedTabMenuItemWindowStyleKey
            = new ComponentResourceKey(typeof(TabMenuItem), "DetachedTabMenuItemWindowStyleKey");

        /// <summary>
        /// Defaults to a zero Thickness; this class only stores the value and reads nothing from it
        /// itself.
        /// </summary>
        public static readonly DependencyProperty DetachedMarginProperty =
            DependencyProperty.Register("DetachedMargin", typeof(Thickness), typeof (TabMenuItem),
                                        new UIPropertyMetadata(new Thickness()));

        static TabMenuItem()
        {
            // Points the default style key at this type, so the theme style keyed by TabMenuItem
            // is used instead of the plain TabItem style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (TabMenuItem),
                                                                      new FrameworkPropertyMetadata(
                                                                          typeof (TabMenuItem)));
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // The event is not marked handled, so base mouse handling still runs after a
            // middle-click close.
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                CloseTabMenuItem();
            }
            base.OnMouseDown(e);
        }

        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            // Only a right-click whose source is a TabMenuItem selects and focuses it; if the
            // source is another element inside the item, the cast yields null and nothing changes.
            var item = e.Source as TabMenuItem;
            if (item != null)
            {
                item.IsSelected = true;
                item.Focus();
            }

            base.OnPreviewMouseRightButtonDown(e);
        }

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(TabMenuItem), new PropertyMetadata(new CornerRadius(0)));
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public static readonly DependencyProperty IsDetachableProperty =
            DependencyProperty.Register("IsDetachable", typeof(bool), typeof(TabMenuItem), new PropertyMetadata(false));
        public bool IsDetachable
        {
            get { return (bool)GetValue(IsDetachableProperty); }
            set { SetValue(IsDetachableProperty, value); }
        }
        public static readonly DependencyProperty IsCloseableProperty =
            DependencyProperty.Register("IsCloseable", typeof(bool), typeof(TabMenuItem), new PropertyMetadata(false));
        public bool IsCloseable
        {
            get { return (bool)GetValue(IsCloseableProperty); }
            set { SetValue(IsCloseableProperty, value); }
        }

        public Thickness DetachedMargin
        {
            get { return (Thickness) GetValue(DetachedMarginProperty); }
            set { SetValue(DetachedMarginProperty, value); }
        }

        /// <summary>
        /// Bubble routing lets one handler on an ancestor receive Detach from every item below it.
        /// </summary>
        public static readonly RoutedEvent DetachEvent =
            EventManager.RegisterRoutedEvent("Detach", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TabMenuItem));   

        public event RoutedEventHandler Detach
        {
            add { AddHandler(DetachEvent, value); }
            remove { RemoveHandler(DetachEvent, value); }
        }

        protected virtual  void RaiseDetachEvent(DetachRoutedEventArgs args)
        {
            RaiseEvent(args);
        }

        public static readonly RoutedEvent CloseEvent =
            EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof (RoutedEventHandler),typeof (TabMenuItem));
        public event RoutedEventHandler Close
        {
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }           
        }
        protected virtual  void RaiseCloseEvent(RoutedEventArgs args)
        {
            RaiseEvent(args);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A part that is missing or is not a Button is skipped without error.
            var button = GetTemplateChild(PART_Detach) as Button;
            if (button != null)
            {
                button.Click += OnDetachClicked;
            }
            button = GetTemplateChild(PART_Close) as Button;
            if (button != null)
            {
                button.Click += OnCloseClicked;
            }
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            CloseTabMenuItem();
            // Marking the click handled stops the button's Click from bubbling further up the
            // tree.
            e.Handled = true;
        }

        private void OnDetachClicked(object sender, RoutedEventArgs e)
        {
            DetachTabMenuItem();
            e.Handled = true;
        }


        public void CloseTabMenuItem()
        {
            // Raising Close does not remove the item here; the handlers decide what closing means.
            if (IsCloseable)
            {
                RaiseCloseEvent(new RoutedEventArgs(TabMenuItem.CloseEvent,this));
            }
        }

        public void DetachTabMenuItem()
        {
            if (IsDetachable)
            {
                // Climbs exactly three visual parents, so this depends on how deep the template
                // nests the item. If that ancestor is not a TabMenu, ParentTabMenu is null.
                DependencyObject parent = VisualTreeHelper.GetParent(this);
                parent = VisualTreeHelper.GetParent(parent);
                parent = VisualTreeHelper.GetParent(parent);
                
                RaiseDetachEvent(new DetachRoutedEventArgs(TabMenuItem.DetachEvent, parent as TabMenu, this));
            }
        }

        /// <summary>
        /// The explicit interface members forward to the inherited Tag and UpdateLayout.
        /// </summary>
        object ITabMenuItem.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }

        void ITabMenuItem.UpdateLayout()
        {
            UpdateLayout();
        }

        /// <summary>
        /// Returns the inherited TabItem HeaderProperty, so callers holding this object can get or
        /// bind the header by its identifier.
        /// </summary>
        public DependencyProperty HeaderTitleProperty
        {
            get { return HeaderProperty; }
        }
    }

    /// <summary>
    /// ParentTabMenu is set once, in the constructor, and the sender passed in becomes the event's
    /// Source.
    /// </summary>
    public class DetachRoutedEventArgs : RoutedEventArgs
    {
        public TabMenu ParentTabMenu { get; private set; }
        public DetachRoutedEventArgs(RoutedEvent routedEvent, TabMenu tabMenu, object sender)
            : base(routedEvent, sender)
        {
            ParentTabMenu = tabMenu;
        }
    }
}
