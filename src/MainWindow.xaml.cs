/*
 * Test window for editing six split panels through text boxes and buttons. Each button handler
 * reads its inputs through the Get helpers, which parse a box and return a failure value (-1, 0,
 * NaN or null) after writing an error message back into that box. The handler then checks the
 * values against the chosen panel's child count, and either reports a range error or forwards the
 * request to the panel.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Common.WPF.Controls;
namespace WPFTest
{
public partial class MainWindow : Window
{
    const int NumPanels = 6;

    /// <summary>
    /// Maps the number typed in the panel box to a panel, so its length must match NumPanels.
    /// </summary>
    SplitPanel[] panels = new SplitPanel [NumPanels];

    public MainWindow ()
    {
        InitializeComponent ();

        // Must follow InitializeComponent, which creates the named panel fields; before that call
        // they are null.
        panels [0] = panel1; 
        panels [1] = panel2;
        panels [2] = panel3;
        panels [3] = panel4;
        panels [4] = panel5;
        panels [5] = panel6;

        flipOrientationButton.Click += FlipOrientation;
        addChildButton.Click += AddChild;
        removeChildButton.Click += RemoveChild;
        splitChildButton.Click += SplitChild;
        combineChildrenButton.Click += CombineChildren;
    }

    void FlipOrientation (object sender, RoutedEventArgs args)
    {
        SplitPanel p = GetPanel ();
        if (p == null)
            return;
        p.Orientation = (p.Orientation == Orientation.Horizontal) ? Orientation.Vertical : Orientation.Horizontal;
    }

    void AddChild (object sender, RoutedEventArgs args)
    {
        SplitPanel p = GetPanel ();
        int index = GetIndex ();
        double size = GetSize ();

        // Insertion accepts index equal to Count, which appends; only larger indices are rejected.
        // Unparsable input has already been reported by its Get helper, so only the range error is
        // written here.
        if (p == null || index == -1 || double.IsNaN (size) || index > p.Children.Count) {
            if (p != null && index > p.Children.Count)
                indexBox.Text = "Invalid Index!";
            return;
        }

        Border border = new Border ();
        border.BorderBrush = Brushes.Black;
        border.Background = Brushes.White;
        border.BorderThickness = new Thickness (1.0);
        SplitPanel.SetSize (border, size);

        p.Children.Insert (index, border);
    }

    void RemoveChild (object sender, RoutedEventArgs args)
    {
        SplitPanel p = GetPanel ();
        int index = GetIndex ();

        if (p == null || index == -1)
            return;
        // Removal needs an existing child, so the largest valid index is Count - 1.
        if (index > p.Children.Count - 1) {
            indexBox.Text = "Invalid Index!";
            return;
        }
        UIElement child = p.Children [index];
        // Nested split panels are refused; any other child is removed.
        if (child is SplitPanel)
            indexBox.Text = "Cannot remove child split panel!";
        else
            p.Children.RemoveAt (index);
    }

    void SplitChild (object sender, RoutedEventArgs args)
    {
        SplitPanel p = GetPanel ();
        int index = GetIndex ();
        double proportion = GetProportion ();

        // As with removal, the child to split must already exist.
        if (p == null || index == -1 || index > p.Children.Count - 1 || double.IsNaN (proportion)) {
            if (p != null && index > p.Children.Count - 1) {
                indexBox.Text = "Invalid Index!";
            }
            return;
        }

        Border border = new Border ();
        border.BorderBrush = Brushes.Black;
        border.Background = Brushes.White;
        border.BorderThickness = new Thickness (1.0);

        // The proportion reaching here is already limited to the range -1 to 1 by GetProportion.
        p.SplitChild (index, border, proportion);

    }

    void CombineChildren (object sender, RoutedEventArgs args)
    {
        SplitPanel p = GetPanel ();
        int index = GetIndex ();
        int count = GetCount ();

        // A count of 0 is either typed or the failure value of GetCount; in both cases nothing is
        // combined.
        if (p == null || index < 0 || count == 0)
            return;

        // A negative count selects children before index, so the range runs from index + count up
        // to index. For index 2 and count -2, start is 0 and end is 2; for index 1 and count 3,
        // start is 1 and end is 4.
        int start = (count > 0) ? index : index + count;
        int end = start + Math.Abs (count);

        // end is inclusive, so it must be an existing child: with 3 children, index 1 and count 2
        // give end 3, which is refused.
        if (start < 0 || end >= p.Children.Count) {
            indexBox.Text = "Invalid index!";
            countBox.Text = "Invalid count!";
            return;
        }
        // The whole inclusive range is checked first, so one nested split panel anywhere in it
        // blocks the call.
        for (int i = start; i < end + 1; i++) {
            if (p.Children [i] is SplitPanel) {
                indexBox.Text = "Cannot combine child split panel!";
                countBox.Text = "Cannot combine child split panel!";
                return;
            }
        }

        // The typed index and signed count are forwarded, not the normalized start and end.
        p.CombineChildren (index, count);
    }

    int GetIndex ()
    {
        int index = -1;
        try {
            int value = Convert.ToInt32 (indexBox.Text);
            // Only the lower bound is checked here; each caller checks the upper one against the
            // panel's own child count.
            if (value >= 0)
                index = value;
            else
                indexBox.Text = "Invalid index!";
        } catch {
            indexBox.Text = "Invalid index!";
        }
        return index;
    }

    int GetCount ()
    {
        int count = 0;
        try {
            // On a parse failure count keeps 0, which callers treat as nothing to do.
            count = Convert.ToInt32 (countBox.Text);
        } catch {
            countBox.Text = "Invalid count!";
        }
        return count;
    }

    double GetSize ()
    {
        double size = double.NaN;
        try {
            double value = Convert.ToDouble (sizeBox.Text);
            // Negative, infinite and NaN values are refused, leaving NaN as the failure value that
            // AddChild checks.
            if (value >= 0 && !double.IsInfinity (value) && !double.IsNaN (value))
                size = value;
            else
                sizeBox.Text = "Invalid size!";
        } catch {
            sizeBox.Text = "Invalid size!";
        }
        return size;
    }

    double GetProportion ()
    {
        double proportion = double.NaN;
        try {
            double value = Convert.ToDouble (proportionBox.Text);
            // Only values from -1 to 1 are accepted; NaN marks failure for SplitChild.
            if (value >= -1 && !double.IsInfinity (value) && !double.IsNaN (value) && value <= 1)
                proportion = value;
            else
                proportionBox.Text = "Invalid proportion!";
        } catch {
            proportionBox.Text = "Invalid proportion!";
        }
        return proportion;
    }

    SplitPanel GetPanel ()
    {
        int panel = -1;
        try {
            int value = Convert.ToInt32 (panelBox.Text);
            if (value >= 0 && value < NumPanels)
                panel = value;
            else
                panelBox.Text = "Invalid index!";
        } catch {
            panelBox.Text = "Invalid index!";
        }
        // null marks failure, and each handler returns early on it.
        return (panel >= 0) ? panels [panel] : null;
    }
}

}
