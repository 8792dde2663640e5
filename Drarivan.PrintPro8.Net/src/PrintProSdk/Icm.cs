using System;
using Drarivan.Common;

namespace Drarivan.PrintProSdk
{
  /// <summary>
  /// Used to configure ICM settings
  /// </summary>
  public class Icm
  {
    Boolean _inPrintJob = false;

    /// <summary>
    /// Constructor
    /// </summary>
    public Icm()
    {
    }

    /// <summary>
    /// Constructor with supplied monitor and printer profiles
    /// </summary>
    public Icm(String monitorProfile, String printerProfile)
    {
      _monitorProfile = monitorProfile;
      _printerProfile = printerProfile;
      _icmMethod = IcmMethod.Profile;
    }

    /// <summary>
    /// Constructor with supplied monitor and printer profiles, and profile render intent
    /// </summary>
    public Icm(String monitorProfile, String printerProfile, IcmRenderIntent profileRenderIntent)
    {
      _monitorProfile = monitorProfile;
      _printerProfile = printerProfile;
      _icmRenderIntent = profileRenderIntent;
      _icmMethod = IcmMethod.Profile;
    }

    /// <summary>
    /// Copies every setting from another instance; lockIcm decides whether the copy rejects later
    /// changes.
    /// </summary>
    internal Icm(Icm otherIcm, Boolean lockIcm)
    {
      // When true, every public setter on this instance throws instead of changing the value.
      _inPrintJob = lockIcm;

      _wantProof = otherIcm._wantProof;
      _icmMethod = otherIcm._icmMethod;
      _icmIntent = otherIcm._icmIntent;
      _setIntent = otherIcm._setIntent;
      _icmRenderIntent = otherIcm._icmRenderIntent;
      _monitorProfile = otherIcm._monitorProfile;
      _printerProfile = otherIcm._printerProfile;
    }

    /// <summary>
    /// Reads the current settings back from the native worker, in this order, into a new instance
    /// that may be locked.
    /// </summary>
    internal Icm(IntPtr worker, Boolean lockIcm)
    {
      _inPrintJob = lockIcm;

      WorkerImports.PP_GetIcmWantProof(worker, out _wantProof);
      WorkerImports.PP_GetIcmIntent(worker, out _icmIntent);
      WorkerImports.PP_GetIcmMethod(worker, out _icmMethod);

      WorkerImports.PP_GetIcmProfileRenderIntent(worker, out _icmRenderIntent);
      WorkerImports.PP_GetIcmMonitorProfileName(worker, out _monitorProfile);
      WorkerImports.PP_GetIcmPrinterProfileName(worker, out _printerProfile);
    }

    internal void SetAllIcmValues(IntPtr worker)
    {
      // The intent is pushed only once the Intent setter has run, so the native side keeps its own
      // intent until a caller picks one.
      if (_setIntent)
      {
        // Each native result goes through the error handler before the next value is sent.
        ErrorHandler.HandleError(worker, WorkerImports.PP_SetIcmIntent(worker, _icmIntent));
      }

      ErrorHandler.HandleError(worker, WorkerImports.PP_SetIcmWantProof(worker, _wantProof));
      ErrorHandler.HandleError(worker, WorkerImports.PP_SetIcmMethod(worker, _icmMethod));
      ErrorHandler.HandleError(worker, WorkerImports.PP_SetIcmProfileRenderIntent(worker, _icmRenderIntent));
      ErrorHandler.HandleError(worker, WorkerImports.PP_SetIcmMonitorProfileName(worker, _monitorProfile));
      ErrorHandler.HandleError(worker, WorkerImports.PP_SetIcmPrinterProfileName(worker, _printerProfile));
    }
    #region private members and properties
    /// <summary>
    /// Builds the exception thrown when an icm setting is changed
    /// during a print job
    /// </summary>
    /// <param name="propertyName">The name of the property being set</param>
    /// <returns>The exception to throw</returns>
    private static InvalidOperationException GetCannotSetPropertyInPrintJobException( string propertyName )
    {
      return new InvalidOperationException(
          String.Format( Resources.CannotSetPropertyDuringPrintJob, propertyName ) );
    }

    /// <summary>
    /// These defaults are the values pushed by SetAllIcmValues on an instance built with the
    /// parameterless constructor.
    /// </summary>
    private Boolean _wantProof = false;
    private IcmMethod _icmMethod = IcmMethod.System;
    private IcmIntent _icmIntent = IcmIntent.ColorMetric;
    private IcmRenderIntent _icmRenderIntent;
    /// <summary>
    /// Set only by the Intent setter; it gates whether SetAllIcmValues sends the intent at all.
    /// </summary>
    private Boolean _setIntent = false;
    private String _monitorProfile = "";
    private String _printerProfile = "";
    #endregion

    #region Public properties
    /// <summary>
    /// Set to true to have the Icm engine render a target image
    /// for softproofing
    /// </summary>
    public Boolean WantProof
    {
      get { return _wantProof; }
      set
      {
        // Each setter follows the same rule: the value changes only outside a print job, otherwise
        // an exception names the property.
        if (!_inPrintJob)
        {
          _wantProof = value;
        }
        else
        {
          throw GetCannotSetPropertyInPrintJobException("WantProof");
        }
      }
    }

    /// <summary>
    /// Gets or sets how colors should be transformed
    /// </summary>
    public IcmMethod Method
    {
      get { return _icmMethod; }
      set
      {
        if (!_inPrintJob)
        {
          _icmMethod = value;
        }
        else
        {
          throw GetCannotSetPropertyInPrintJobException("Method");
        }
      }
    }


    /// <summary>
    /// Gets or sets the the color rendering method
    /// </summary>
    public IcmRenderIntent RenderIntent
    {
      get { return _icmRenderIntent; }
      set
      {
        if (!_inPrintJob)
        {
          _icmRenderIntent = value;
        }
        else
        {
          throw GetCannotSetPropertyInPrintJobException("RenderIntent");
        }
      }
    }


    /// <summary>
    /// Gets or sets the color rendering mode. This will override the printer driver
    /// color rendering mode.
    /// </summary>
    public IcmIntent Intent
    {
      get { return _icmIntent; }
      set
      {
        if (!_inPrintJob)
        {
          // Marks the intent as chosen so SetAllIcmValues forwards it to the native worker.
          _setIntent = true;
          _icmIntent = value;
        }
        else
        {
          throw GetCannotSetPropertyInPrintJobException("Intent");
        }
      }
    }



    /// <summary>
    /// The name of the monitor color profile
    /// </summary>
    public String MonitorProfile
    {
      get { return _monitorProfile; }
      set
      {
        if (!_inPrintJob)
        {
          _monitorProfile = value;
        }
        else
        {
          throw GetCannotSetPropertyInPrintJobException("MonitorProfile");
        }
      }
    }

    /// <summary>
    /// The name of the printer color profile
    /// </summary>
    public String PrinterProfile
    {
      get { return _printerProfile; }
      set
      {
        if (!_inPrintJob)
        {
          _printerProfile = value;
        }
        else
        {
          throw GetCannotSetPropertyInPrintJobException("PrinterProfile");
        }
      }
    }
    #endregion
  }
}
