// Stand-in for the VSTO runtime (not the runtime): plain objects, no Office UI.
// The ribbon the add-in's Ribbon1 derives from, its events and the collection that sets Parent.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    /// <summary>Arguments of a control's Click: the control that was clicked.</summary>
    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control)
        {
            this.Control = control;
        }
        public RibbonControl Control { get; }
    }

    /// <summary>Arguments of the ribbon's Load. There is no Office ribbon UI behind it here.</summary>
    public class RibbonUIEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A ribbon. Excel would create it and raise Load when it shows the ribbon; here the host
    /// creates it (through the add-in) and calls PerformLoad.
    /// </summary>
    public class RibbonBase : Component
    {
        protected RibbonBase(RibbonFactory factory)
        {
            if (factory == null) { throw new ArgumentNullException(nameof(factory), "RibbonBase needs the factory of ApplicationFactory.GetRibbonFactory()."); }
            this.Factory = factory;
            this.Tabs = new RibbonComponentCollection<RibbonTab>(null);
        }

        public RibbonFactory Factory { get; }
        public IList<RibbonTab> Tabs { get; }
        public string Name { get; set; } = "";
        /// <summary>Where the ribbon shows, as text (the add-in sets "Microsoft.Excel.Workbook").</summary>
        public string RibbonType { get; set; } = "";

        public event RibbonUIEventHandler Load;

        // Layout calls of the designer file: nothing is laid out here.
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }

        /// <summary>Raises Load with this ribbon as sender, as Excel does when the ribbon is shown.</summary>
        public void PerformLoad()
        {
            this.Load?.Invoke(this, new RibbonUIEventArgs());
        }

        /// <summary>
        /// For a host or test: the first component of type T under the tabs (tabs, groups, controls,
        /// menu and gallery items, depth first) whose Name is nameOrLabel, or failing that whose
        /// Label is nameOrLabel (controls made in code may have no Name). Null when none.
        /// </summary>
        public T FindControl<T>(string nameOrLabel) where T : RibbonComponent
        {
            var all = new List<T>();
            foreach (var tab in this.Tabs) { xCollect(tab, all); }
            return all.Find(c => c.Name == nameOrLabel) ?? all.Find(c => c.xLabel == nameOrLabel);
        }

        private static void xCollect<T>(RibbonComponent c, List<T> all) where T : RibbonComponent
        {
            if (c is T t) { all.Add(t); }
            foreach (var child in c.xChildren) { xCollect(child, all); }
        }
    }

    /// <summary>
    /// The Items, Groups and Tabs lists: a component added gets the owner as its Parent, and a
    /// component removed loses it. A component belongs to one owner at a time.
    /// </summary>
    internal sealed class RibbonComponentCollection<T> : Collection<T> where T : RibbonComponent
    {
        private readonly RibbonComponent owner;

        internal RibbonComponentCollection(RibbonComponent owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            xAttach(item);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            if (ReferenceEquals(this[index], item)) { return; }
            xAttach(item);
            this[index].Parent = null;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this) { item.Parent = null; }
            base.ClearItems();
        }

        private void xAttach(T item)
        {
            if (item == null) { throw new ArgumentNullException(nameof(item)); }
            if (this.Contains(item) || (item.Parent != null && item.Parent != this.owner))
            {
                throw new InvalidOperationException($"「{item.Name}」 is already in an Items, Groups or Tabs list.");
            }
            item.Parent = this.owner;
        }
    }
}
