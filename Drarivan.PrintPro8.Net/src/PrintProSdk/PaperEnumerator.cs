using System;
using System.Collections.Generic;
using Drarivan.PrintProSdk;

namespace Drarivan.PrintProSdk
{
  /// <summary>
  /// One way to enumerate through the paper enum, 
  /// another is to just use the PaperCollection as an enumerator
  /// through foreach()
  /// </summary>
  public class PaperEnumerator : IEnumerator<Paper>
  {
    private PaperCollection _paperCollection = null;
    private Int32 _index = -1;

    internal PaperEnumerator(PaperCollection paperCollection)
    {
      _paperCollection = paperCollection;
    }

    #region IEnumerator implementation

    /// <summary>
    /// Attempts to move to the next Paper enum item in the collection
    /// </summary>
    public Boolean MoveNext()
    {
      // The index is bumped before the bounds check, so the first call moves from -1 to 0 and an
      // empty collection returns false at once.
      _index++;

      if (_index < _paperCollection.Count)
      {
        return true;
      }
      else
      {
        // Running past the end puts the enumerator back before the first item, so a later MoveNext
        // starts over from index 0 instead of staying finished.
        _index = -1;
        return false;
      }
    }

    /// <summary>
    /// Returns the current Paper enum value
    /// </summary>
    public Paper Current
    {
      get
      {
        // Current is only valid between a successful MoveNext and the next failed one or Reset.
        if (_index == -1)
        {
          throw new InvalidOperationException(PrintProSdk.Resources.MoveNextMustBeCalledFirst);
        }

        return _paperCollection[_index];
      }
    }

    /// <summary>
    /// Returns the current Paper enum value
    /// </summary>
    Object System.Collections.IEnumerator.Current
    {
      get
      {
        if (_index == -1)
        {
          throw new InvalidOperationException(PrintProSdk.Resources.MoveNextMustBeCalledFirst);
        }

        return _paperCollection[_index];
      }
    }

    /// <summary>
    /// Resets the collection back to before the start of the collection
    /// </summary>
    public void Reset()
    {
      // Minus one marks the position before the first item; both Current getters check for it.
      _index = -1;
    }

    public void Dispose()
    { }
    #endregion

    protected void Dispose(Boolean disposing)
    { }
  }
}
