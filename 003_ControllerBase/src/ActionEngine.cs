/*
 * Reports a controller action's progress to an optional LCD and an optional monitoring sink,
 * skipping whichever is null. A caller starts with StartActionProgressMode, reports with the
 * SetActionProgress overloads, and finishes with EndActionProgressMode. The LCD's ProgressPosition
 * is the shared counter that the parameterless overload advances and forwards.
 */
using System;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Client.Domain;
using XFE.Infrastructure.Instrument.Controller;

namespace ControllerBase
{
  public class  ActionEngine
  {
    #region privateproperty
    IControllerMonitoring _ControllerMonitoring;
    IControllerLCD _ControllerLCD;
    String _name;
    #endregion



    #region constructor
    public ActionEngine(String name,IControllerMonitoring ControllerMonitoring, IControllerLCD ControllerLCD)
    {
      _ControllerMonitoring = ControllerMonitoring;
      _ControllerLCD = ControllerLCD;
      _name = name;
    }
    #endregion


    #region method
    public IControllerMonitoring ControllerMonitoring
    {
      get { return _ControllerMonitoring; }
    }

    public void StartActionProgressMode(String Action,Int32 Range)
    {
      TraceHelper.WriteInfo("ActionEngine.StartActionProgressMode; Starting: {0}", Action);
      if (_ControllerLCD != null )
        _ControllerLCD.StartProgressMode(Action, Range);

      if (_ControllerMonitoring != null)
        _ControllerMonitoring.doControllerActionActionChange((ControllerActionStatusType.StartAction), Action, Range);
    }

    /// <summary>
    /// Sends the text with position 0, so monitoring gets a message rather than a count.
    /// </summary>
    public void SetActionProgress(String Progress)
    {
      if (_ControllerLCD != null)
        _ControllerLCD.LCDWrite(1, Progress, false);

      if (_ControllerMonitoring != null)
        _ControllerMonitoring.doControllerActionActionChange((ControllerActionStatusType.ProgressAction), Progress, 0);
    }

    /// <summary>
    /// Advances the LCD counter by one and forwards the new position; without an LCD, monitoring
    /// gets an empty message and position 0.
    /// </summary>
    public void SetActionProgress()
    {
      if (_ControllerLCD != null)
        _ControllerLCD.ProgressPosition++;

      if (_ControllerMonitoring != null)
        _ControllerMonitoring.doControllerActionActionChange((ControllerActionStatusType.ProgressAction), "", _ControllerLCD != null ? _ControllerLCD.ProgressPosition : 0);

    }

    public void EndActionProgressMode(Boolean Success,int errornumber=-1,Boolean FireEvent=true)
    {
      if (_ControllerLCD != null)
        _ControllerLCD.EndProgressMode();

      // A failure with errornumber 26 takes the else branch and is logged with the success
      // wording; the default -1 always takes the error branch when Success is false.
      if (Success == false && errornumber != 26)
        TraceHelper.WriteInfo("ActionEngine.EndActionProgressMode; Ending {0} with Error {1}", Success, errornumber);
      else
        TraceHelper.WriteInfo("ActionEngine.EndActionProgressMode; Endin with success {0}",Success);


      // Monitoring receives 1 for success and 0 for failure, e.g. EndActionProgressMode(false, 5)
      // sends EndAction with status 0 and _name.
      Int32 Status = 0;
      if (Success == true)
        Status = 1;


      // With FireEvent false, only the monitoring event is suppressed; the LCD has already left
      // progress mode and the trace is written.
      if (_ControllerMonitoring != null & FireEvent)
        _ControllerMonitoring.doControllerActionActionChange((ControllerActionStatusType.EndAction), _name,Status);
    }
    #endregion
  }
}
