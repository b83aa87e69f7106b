/*
 * Wraps one ContextMenuStrip: Item_Add appends clickable entries in call order, and Control_Attach
 * makes the same strip the right-click menu of any number of controls.
 */
using System;

using System.Windows.Forms;


public class RightClickMenu
{
  public ContextMenuStrip context_menu;


  //----------------------------------------------------------------------------
  // Constructor
  public RightClickMenu()
  {
    // Create the container
    this.context_menu = new ContextMenuStrip();
  }


  //----------------------------------------------------------------------------
  // Item_Add
  public void Item_Add(string text, EventHandler on_click_func)
  {
    ToolStripMenuItem toolstrip_menu_item;

    toolstrip_menu_item = new ToolStripMenuItem(text);
    toolstrip_menu_item.Click += on_click_func;
    this.context_menu.Items.Add(toolstrip_menu_item);

    GC.KeepAlive(this);
  }


  //----------------------------------------------------------------------------
  // Control_Attach
  public void Control_Attach(Control ctrl)
  {
    // The strip is shared, not copied; its SourceControl tells a click handler which attached
    // control opened it.
    ctrl.ContextMenuStrip = this.context_menu;

    GC.KeepAlive(this);
  }

}
