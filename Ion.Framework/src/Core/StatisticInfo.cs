using System;
using System.Collections.Generic;
using System.Reflection;

namespace Ion.Framework.Core {
  /// <summary>
  /// This class represents all of the meta data for a single
  /// statistic category.
  /// 
  /// When a module registers a category through it's property, this object
  /// is created and initialized.  The key element is the Source list.
  /// It represents all of the objects which may be child objects to the module
  /// that created an instance of this class.
  /// 
  /// These objects will have property(s) that implement StatisticsProvider.
  /// When a request is made for a list of elements matching a category, the code within
  /// GetStatisticElements() will iterate through all of the sources, get the property
  /// instance (the source knows this) and append it to the local collection.
  /// 
  /// filters are applied along the way, but otherwise, the final collection is passed back to
  /// the caller.
  /// </summary>
  class StatisticInfo {
    string m_Category;
    Dictionary<string, StatisticElement> m_StaticElements = new Dictionary<string, StatisticElement>();
    Dictionary<string, StatisticElement> m_DynamicElements = new Dictionary<string, StatisticElement>();
    
    object m_LockObject = new object();
    List<PropertyInfo> m_StaticPropInfo = new List<PropertyInfo>();
    List<object> m_StaticSourceList = new List<object>();

    List<PropertyInfo> m_DynamicPropInfo = new List<PropertyInfo>();
    List<object> m_DynamicSourceList = new List<object>();

    /// <summary>
    /// Called when a provider is first registered.
    /// </summary>
    public StatisticInfo(string category, PropertyInfo propInfo, object source, bool dynamic) {
      m_Category = category;
      RegisterSource(propInfo, source, dynamic);
    }

    public void RegisterSource(PropertyInfo propInfo, object source, bool dynamic) {
      // Dynamic sources are only stored here; their property is read on each call to
      // GetStatisticElements, never at registration.
      if (dynamic == true) {
        // Do nothing with dynamic elements
        m_DynamicPropInfo.Add(propInfo);
        m_DynamicSourceList.Add(source);
        return;
      }

      // The property and source lists are added to in step so that index i in one always matches
      // index i in the other.
      m_StaticPropInfo.Add(propInfo);
      m_StaticSourceList.Add(source);

      // Do a single add for the static elements.
      AddStatic(propInfo, source);
    }    

    public string Category {
      get {
        return m_Category;
      }
    }

    /// <summary>
    /// Iterate through the list of sources and call each source's property
    /// that handles the request for statistics from a specific class.
    ///
    /// This happens each time, because there is a huge flexibility to this
    /// approach in several ways:
    /// 
    /// 1) If an iconnection is created, a statistic provider for that class
    ///    can be registered through it's class.  The sources is the list of 
    ///    connection objects in the config, which will call the connection
    ///    provider, which will call the connection factory, which prepares the
    ///    list.
    ///    
    /// 2) statistics here returned only if the connection object has been created.
    /// </summary>
    public List<StatisticElement> GetStatisticElements(string[] filter, bool recordedOnly) {
      // Dynamic elements come before static ones in the result, and a name present in both lists
      // appears twice, because the two dictionaries are never merged.
      List<StatisticElement> list = new List<StatisticElement>();
      
      // Clear the collection and rebuild.
      lock (m_LockObject) {
        // Dynamic sources are re-read on every request, so elements from a source that stopped
        // yielding them drop out instead of lingering from an earlier call.
        m_DynamicElements.Clear();
        for (int i = 0; i < m_DynamicPropInfo.Count; i++) {
          AddDynamic(m_DynamicPropInfo[i], m_DynamicSourceList[i]);
        }

        // Process the dynamis elements first.
        InternalGetStatisticElements(m_DynamicElements.GetEnumerator(), list, filter, recordedOnly);
        // Now process static.
        InternalGetStatisticElements(m_StaticElements.GetEnumerator(), list, filter, recordedOnly);
      }

      return list;
    }

    private void InternalGetStatisticElements(
      Dictionary<string, StatisticElement>.Enumerator sourceEnum, 
      List<StatisticElement> list, 
      string[] filter, 
      bool recordedOnly) {
    
      while (sourceEnum.MoveNext()) {
        
        StatisticElement el = sourceEnum.Current.Value;
      
        // A null filter selects every element, whereas an empty filter array selects none.
        if (filter == null) {
          // Just return the whole list
          if (recordedOnly) {
            if (el.IsRecorded) {
              list.Add(el);
            }
          }
          else {
            list.Add(el);
          }
        }
        else {
          // Filters are applied with an OR relationship: a statistic is included
          // when its name begins with any of the filter strings.
          foreach (string strFilter in filter) {
            // Each element is added at most once, at the first filter that matches. An empty
            // filter string matches every name.
            if (el.Name.StartsWith(strFilter)) {
              if (recordedOnly) {
                // A matching element that is not recorded is skipped outright; the remaining
                // filters are not tried.
                if (el.IsRecorded == false) {
                  break; // we dont want it.
                }
                else {
                  list.Add(el);
                  break;
                }
              }
              else {
                // add it.
                list.Add(el);
                break;
              }
            }
          }
        }
      }
    }

    private void AddStatic(PropertyInfo propInfo, object source) {
      lock (m_LockObject) {
        List<StatisticElement> statList = 
          (List<StatisticElement>)propInfo.GetValue(source, null);

        // A property that yields null adds nothing and is not an error.
        if (statList != null) {
          foreach (StatisticElement el in statList) {
            // Keyed by name, so a later element with the same name replaces the earlier one, even
            // when it comes from another source.
            m_StaticElements[el.Name] = el;
          }
        }
      }
    }

    private void AddDynamic(PropertyInfo propInfo, object source) {
      lock (m_LockObject) {
        List<StatisticElement> statList = 
          (List<StatisticElement>)propInfo.GetValue(source, null);

        if (statList != null) {
          foreach (StatisticElement el in statList) {
            m_DynamicElements[el.Name] = el;
          }
        }
      }
    }
  }
}
