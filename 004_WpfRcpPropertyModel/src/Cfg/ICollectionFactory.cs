/*
 * Declares creation of IList<T> instances (empty, copied from a sequence, or wired to a change
 * handler) and the collection type produced.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace WpfRcp.PropertyModel.Cfg
{
  public interface ICollectionFactory
  {
    IList<T> Create <T>();
    IList<T> Create <T>(IEnumerable<T> original);
    IList<T> Create <T>(NotifyCollectionChangedEventHandler collectionChangedEventHandler);

    Type CollectionType { get; }
  }
}
