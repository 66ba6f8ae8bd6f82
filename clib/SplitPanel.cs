using System;
using System.Windows;
using System.Windows.Controls;
namespace Common.WPF.Controls
{
/// <summary>
/// Lays its children out in one row or column, sharing its length among them in proportion to
/// their attached Sizes.
/// </summary>
public class SplitPanel : Panel
{
    public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register (
        "Orientation", typeof (Orientation), typeof (SplitPanel),
        new FrameworkPropertyMetadata (Orientation.Horizontal,
            FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange));

    /// <summary>
    /// A child's weight: its share of the parent's length is its Size over the sum of all Sizes.
    /// </summary>
    public static readonly DependencyProperty SizeProperty = DependencyProperty.RegisterAttached (
        "Size", typeof (double), typeof (SplitPanel),
        new FrameworkPropertyMetadata (1.0,
            FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange));

    public Orientation Orientation
    {
        get { return (Orientation) GetValue (OrientationProperty); }
        set { SetValue (OrientationProperty, value); }
    }

    public static double GetSize (UIElement element)
    {
        return (double) element.GetValue (SizeProperty);
    }

    public static void SetSize (UIElement element, double value)
    {
        element.SetValue (SizeProperty, value);
    }

    /// <summary>
    /// Replaces the child at index with a panel turned the other way that holds the old child and
    /// element; element takes |proportion| of it, after the old child when proportion is 0 or more
    /// and before it when proportion is negative.
    /// </summary>
    public void SplitChild (int index, UIElement element, double proportion)
    {
        UIElement child = Children [index];
        SplitPanel split = new SplitPanel ();
        split.Orientation = (Orientation == Orientation.Horizontal) ? Orientation.Vertical : Orientation.Horizontal;
        SetSize (split, GetSize (child));

        // The old child can have only one parent, so it leaves this panel before joining split.
        Children.RemoveAt (index);
        SetSize (child, 1 - Math.Abs (proportion));
        SetSize (element, Math.Abs (proportion));
        split.Children.Add (child);
        split.Children.Insert ((proportion < 0) ? 0 : 1, element);
        Children.Insert (index, split);
    }

    /// <summary>
    /// The child at index takes over the |count| children after it (count > 0) or before it
    /// (count < 0): they are removed and their Sizes added to its own.
    /// </summary>
    public void CombineChildren (int index, int count)
    {
        UIElement kept = Children [index];
        int start = (count > 0) ? index + 1 : index + count;
        double size = GetSize (kept);
        for (int i = 0; i < Math.Abs (count); i++) {
            size += GetSize (Children [start]);
            Children.RemoveAt (start);
        }
        SetSize (kept, size);
    }

    protected override Size MeasureOverride (Size availableSize)
    {
        bool horizontal = Orientation == Orientation.Horizontal;
        double length = horizontal ? availableSize.Width : availableSize.Height;
        double breadth = horizontal ? availableSize.Height : availableSize.Width;
        double sum = SumOfSizes ();
        double desiredLength = 0, desiredBreadth = 0;
        foreach (UIElement child in InternalChildren) {
            // With no bound on the length, each child may take what it wants of it.
            double share = double.IsInfinity (length) ? length : Share (child, length, sum);
            child.Measure (horizontal ? new Size (share, breadth) : new Size (breadth, share));
            desiredLength += horizontal ? child.DesiredSize.Width : child.DesiredSize.Height;
            desiredBreadth = Math.Max (desiredBreadth, horizontal ? child.DesiredSize.Height : child.DesiredSize.Width);
        }
        return horizontal ? new Size (desiredLength, desiredBreadth) : new Size (desiredBreadth, desiredLength);
    }

    protected override Size ArrangeOverride (Size finalSize)
    {
        bool horizontal = Orientation == Orientation.Horizontal;
        double sum = SumOfSizes ();
        double offset = 0;
        foreach (UIElement child in InternalChildren) {
            double share = Share (child, horizontal ? finalSize.Width : finalSize.Height, sum);
            child.Arrange (horizontal ? new Rect (offset, 0, share, finalSize.Height) : new Rect (0, offset, finalSize.Width, share));
            offset += share;
        }
        return finalSize;
    }

    double SumOfSizes ()
    {
        double sum = 0;
        foreach (UIElement child in InternalChildren)
            sum += GetSize (child);
        return sum;
    }

    /// <summary>
    /// A child's part of length; when the Sizes add up to 0 every child gets 0 rather than a
    /// division by zero.
    /// </summary>
    static double Share (UIElement child, double length, double sum)
    {
        return (sum > 0) ? length * GetSize (child) / sum : 0;
    }
}

}
