// Stand-in for the VSTO runtime (not the runtime): plain objects, no Office UI.
// The ribbon components the add-in's designer file and code create through RibbonFactory.
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public enum RibbonControlIdType
    {
        Custom = 0,
        Office = 1,
    }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; } = RibbonControlIdType.Custom;
    }

    /// <summary>Creates the components; the ribbon reaches it as this.Factory.</summary>
    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
        public RibbonSeparator CreateRibbonSeparator() { return new RibbonSeparator(); }
        public RibbonSplitButton CreateRibbonSplitButton() { return new RibbonSplitButton(); }
        public RibbonMenu CreateRibbonMenu() { return new RibbonMenu(); }
        public RibbonGallery CreateRibbonGallery() { return new RibbonGallery(); }
        public RibbonDropDownItem CreateRibbonDropDownItem() { return new RibbonDropDownItem(); }
    }

    /// <summary>Anything on the ribbon. Parent is set by the Items/Groups list it is added to.</summary>
    public abstract class RibbonComponent
    {
        private static readonly RibbonComponent[] none = new RibbonComponent[0];

        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public RibbonComponent Parent { get; internal set; }

        internal virtual IEnumerable<RibbonComponent> xChildren => none;
        internal virtual string xLabel => null;
    }

    public class RibbonTab : RibbonComponent
    {
        public RibbonTab() { this.Groups = new RibbonComponentCollection<RibbonGroup>(this); }

        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public IList<RibbonGroup> Groups { get; }
        public string Label { get; set; } = "";

        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }

        internal override IEnumerable<RibbonComponent> xChildren => this.Groups;
        internal override string xLabel => this.Label;
    }

    public class RibbonGroup : RibbonComponent
    {
        public RibbonGroup() { this.Items = new RibbonComponentCollection<RibbonControl>(this); }

        public IList<RibbonControl> Items { get; }
        public string Label { get; set; } = "";
        public bool Visible { get; set; } = true;

        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }

        internal override IEnumerable<RibbonComponent> xChildren => this.Items;
        internal override string xLabel => this.Label;
    }

    /// <summary>An item in a group, menu or split button.</summary>
    public abstract class RibbonControl : RibbonComponent
    {
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Whether a user could click it: it and every control and group it sits in are enabled
        /// and visible.
        /// </summary>
        internal bool xIsReachable()
        {
            for (RibbonComponent c = this; c != null; c = c.Parent)
            {
                if (c is RibbonControl rc && (!rc.Enabled || !rc.Visible)) { return false; }
                if (c is RibbonGroup g && !g.Visible) { return false; }
            }
            return true;
        }
    }

    public class RibbonSeparator : RibbonControl
    {
    }

    /// <summary>What the add-in sets on buttons, menus and galleries alike (not a VSTO type name).</summary>
    public abstract class RibbonLabeledControl : RibbonControl
    {
        public string Label { get; set; } = "";
        public string ScreenTip { get; set; } = "";
        public string SuperTip { get; set; } = "";
        public string OfficeImageId { get; set; } = "";
        public Image Image { get; set; }
        public bool ShowImage { get; set; }
        public RibbonControlSize ControlSize { get; set; } = RibbonControlSize.RibbonControlSizeRegular;

        internal override string xLabel => this.Label;
    }

    /// <summary>A control with Click (not a VSTO type name). PerformClick is the user's click.</summary>
    public abstract class RibbonClickableControl : RibbonLabeledControl
    {
        public event RibbonControlEventHandler Click;

        /// <summary>
        /// Raises Click with this control as sender and as e.Control, as a user's click does.
        /// A control that is disabled or hidden, or sits in one that is, can't be clicked:
        /// then nothing is raised and the result is false.
        /// </summary>
        public virtual bool PerformClick()
        {
            if (!xIsReachable()) { return false; }
            this.Click?.Invoke(this, new RibbonControlEventArgs(this));
            return true;
        }
    }

    public class RibbonButton : RibbonClickableControl
    {
        public string Description { get; set; } = "";
    }

    public class RibbonSplitButton : RibbonClickableControl
    {
        public RibbonSplitButton() { this.Items = new RibbonComponentCollection<RibbonControl>(this); }

        public IList<RibbonControl> Items { get; }
        public RibbonControlSize ItemSize { get; set; } = RibbonControlSize.RibbonControlSizeRegular;

        internal override IEnumerable<RibbonComponent> xChildren => this.Items;
    }

    public class RibbonMenu : RibbonLabeledControl
    {
        public RibbonMenu() { this.Items = new RibbonComponentCollection<RibbonControl>(this); }

        public IList<RibbonControl> Items { get; }
        public RibbonControlSize ItemSize { get; set; } = RibbonControlSize.RibbonControlSizeRegular;

        internal override IEnumerable<RibbonComponent> xChildren => this.Items;
    }

    /// <summary>An item of a gallery; its Parent is the gallery.</summary>
    public class RibbonDropDownItem : RibbonComponent
    {
        public string Label { get; set; } = "";
        public string ScreenTip { get; set; } = "";
        public string OfficeImageId { get; set; } = "";

        internal override string xLabel => this.Label;
    }

    /// <summary>
    /// A gallery: a user's click picks one of its Items and raises Click. A host picks the item
    /// with SelectedItem, SelectedItemIndex or PerformClick(itemLabel).
    /// </summary>
    public class RibbonGallery : RibbonClickableControl
    {
        private RibbonDropDownItem selected;

        public RibbonGallery() { this.Items = new RibbonComponentCollection<RibbonDropDownItem>(this); }

        public IList<RibbonDropDownItem> Items { get; }
        public Size ItemImageSize { get; set; }

        /// <summary>The chosen item, or null. Only an item of this gallery can be chosen.</summary>
        public RibbonDropDownItem SelectedItem
        {
            get { return this.selected != null && this.selected.Parent == this ? this.selected : null; }
            set
            {
                if (value != null && value.Parent != this) { throw new ArgumentException("The item is not in this gallery's Items.", nameof(value)); }
                this.selected = value;
            }
        }

        /// <summary>Index of SelectedItem in Items, or -1 when none is chosen.</summary>
        public int SelectedItemIndex
        {
            get { return this.SelectedItem == null ? -1 : this.Items.IndexOf(this.SelectedItem); }
            set { this.SelectedItem = value == -1 ? null : this.Items[value]; }
        }

        /// <summary>Raises Click for the chosen item. A gallery click always has one, so none chosen throws.</summary>
        public override bool PerformClick()
        {
            if (this.SelectedItem == null) { throw new InvalidOperationException($"Choose an item of gallery 「{this.Label}」 before clicking it."); }
            return base.PerformClick();
        }

        /// <summary>Chooses the item whose Label is itemLabel and clicks it (false, with nothing chosen, if the gallery can't be clicked).</summary>
        public bool PerformClick(string itemLabel)
        {
            RibbonDropDownItem item = null;
            foreach (var i in this.Items) { if (i.Label == itemLabel) { item = i; break; } }
            if (item == null) { throw new ArgumentException($"Gallery 「{this.Label}」 has no item 「{itemLabel}」.", nameof(itemLabel)); }
            if (!xIsReachable()) { return false; }
            this.SelectedItem = item;
            return this.PerformClick();
        }

        internal override IEnumerable<RibbonComponent> xChildren => this.Items;
    }
}
