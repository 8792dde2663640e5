using System;

namespace Drarivan.PrintProSdk
{
  /// <summary>
  /// Manages licensing / unlocking of the SDK
  /// </summary>
  public class Licensing : IDisposable
  {
    #region private members and properties

    internal IntPtr _worker = IntPtr.Zero;

    /// <summary>
    /// These hold the last solution key after range checks and narrowing to unsigned 32-bit values.
    /// </summary>
    internal UInt32 _code1 = 0;
    internal UInt32 _code2 = 0;
    internal UInt32 _code3 = 0;
    internal UInt32 _code4 = 0;
    internal String _solutionName = String.Empty;
    internal String _oemKey = String.Empty;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// The constructor takes the parent worker IntPtr
    /// </summary>
    /// <param name="pWorkId">The parent worker object</param>
    public Licensing(IntPtr pWorkId)
    {
      _worker = pWorkId;
    }

    #endregion
    #region Public Properties

    /// <summary>
    /// Gets or sets the current evaluation mode
    /// </summary>
    public EvaluationMode EvaluationMode
    {
      get
      {
        EvaluationMode evalMode;
        // Each get asks the native worker afresh; nothing is cached on the managed side.
        ErrorHandler.HandleError(_worker, WorkerImports.PP_GetEvaluationMode(_worker, out evalMode));
        return evalMode;
      }
      set
      {
        ErrorHandler.HandleError(_worker, WorkerImports.PP_SetEvaluationMode(_worker, value));
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Sets the current solution name
    /// </summary>
    /// <param name="solutionName">The name of the solution</param>
    public void SetSolutionName(String solutionName)
    {
      _solutionName = solutionName;
      // The native call's result is not passed to the error handler here, unlike the evaluation
      // mode property.
      WorkerImports.PP_SetSolutionName(_worker, solutionName);
    }

    /// <summary>
    /// Sets the current solution key
    /// </summary>
    /// <param name="key1">Subkey 1</param>
    /// <param name="key2">Subkey 2</param>
    /// <param name="key3">Subkey 3</param>
    /// <param name="key4">Subkey 4</param>
    public void SetSolutionKey(long key1, long key2, long key3, long key4)
    {
      // Each key must fit into 32 bits, either as a signed value from Int32.MinValue upward or as
      // an unsigned value up to UInt32.MaxValue.
      if (key1 < 0)
      {
        if (key1 < Int32.MinValue)
        {
          throw (new ArgumentOutOfRangeException("key1", "Please use a supplied solution key."));
        }
      }
      else if ( key1 > UInt32.MaxValue )
      {
        throw (new ArgumentOutOfRangeException("key1", "Please use a supplied solution key."));
      }

      if (key2 < 0)
      {
        if (key2 < Int32.MinValue)
        {
          throw (new ArgumentOutOfRangeException("key2", "Please use a supplied solution key."));
        }
      }
      else if( key2 > UInt32.MaxValue )
      {
        throw (new ArgumentOutOfRangeException("key2", "Please use a supplied solution key."));
      }

      if (key3 < 0)
      {
        if (key3 < Int32.MinValue)
        {
          throw (new ArgumentOutOfRangeException("key3", "Please use a supplied solution key."));
        }
      }
      else if( key3 > UInt32.MaxValue )
      {
        throw (new ArgumentOutOfRangeException("key3", "Please use a supplied solution key."));
      }

      if (key4 < 0)
      {
        if (key4 < Int32.MinValue)
        {
          throw (new ArgumentOutOfRangeException("key4", "Please use a supplied solution key."));
        }
      }
      else if( key4 > UInt32.MaxValue )
      {
        throw (new ArgumentOutOfRangeException("key4", "Please use a supplied solution key."));
      }

      // In an unchecked context the cast keeps the low 32 bits, so -1 becomes 4294967295, the same
      // bits a signed Int32 caller would pass.
      _code1 = (UInt32)key1;
      _code2 = (UInt32)key2;
      _code3 = (UInt32)key3;
      _code4 = (UInt32)key4;

      // The key goes to the native worker only after all four parts have passed the range checks.
      WorkerImports.PP_SetSolutionKey(_worker, _code1, _code2, _code3, _code4);
    }

    /// <summary>
    /// Sets the current license key
    /// </summary>
    /// <param name="oemKey">Your unlock key</param>
    public void SetOEMLicenseKey(String oemKey)
    {
      _oemKey = oemKey;
      WorkerImports.PP_SetOEMLicenseKey(_worker, oemKey);
    }

    #endregion
    # region Implementation of IDisposable

    /// <summary>
    /// Cleans up unmanaged resources
    /// </summary>
    public void Dispose()
    {
    }

    # endregion

  }
}
