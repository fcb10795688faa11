/*
 * Declares an event raised whenever an object's state changes.
 */
using System;

namespace WpfRcp.PropertyModel.Core
{
  public interface INotifyObjectStateChanged
  {
    event EventHandler<EventArgs> ObjectStateChanged;
  }
}
