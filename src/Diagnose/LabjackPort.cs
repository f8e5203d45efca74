/*
 * Describes one LabjackPort: port code, name, direction, type, channel, Devider and configuration,
 * plus an optional link to a Parameter through IDParameter. CreateParameter loads that parameter
 * through the port's own database and copies the port's settings into it, and Koppeling builds a
 * display label from port, name and parameter.
 */
using Base;
using System;

namespace Diagnose
{
  public class LabjackPort : PDBase
  {
    public string IDConfig { get; set; }

    public string IDParameter { get; set; }

    public bool Out { get; set; }

    public int PortType { get; set; }

    public int Channel { get; set; }

    public int PortNr { get; set; }

    public int Devider { get; set; }

    public string Port { get; set; }

    public string Name { get; set; }

    public string Koppeling
    {
      get { return getkoppeling(); }
      set { SetKoppeling(value); }
    }

    private Parameter _parameter;
    private string _koppeling = "";

    private void SetKoppeling(String value)
    {
      _koppeling = value;
    }

    /// <summary>
    /// Rebuilt on each read, so a value set through Koppeling is replaced on the next read; Port
    /// AIN0, Name Temp and parameter T1 give "AIN0 Temp - T1".
    /// </summary>
    private String getkoppeling()
    {
      _koppeling = Port + " " + Name;
      if (parameter != null)
        _koppeling = _koppeling + " - " + parameter.Name;
      return _koppeling;
    }

    public Parameter parameter
    {
      get { return getParameter(); }
      set { setParameter(value); }
    }

    private void setParameter(Parameter value)
    {
      _parameter = value;
    }

    private Parameter getParameter(bool New = false)
    {
      return _parameter;
    }

    /// <summary>
    /// Loads only when New is true or nothing is cached, and IDParameter is non-empty; otherwise
    /// returns the cached parameter, which may be null. DmObject must be set, since its Dbase is
    /// used for the load.
    /// </summary>
    public Parameter CreateParameter(Boolean New = false)
    {
      LabjackPort labjackport = this;
      if (New || _parameter == null)
      {
        if (IDParameter != "" && IDParameter != null)
        {
          DMParameter dmparameter = new DMParameter(DmObject.Dbase, false);
          Parameter parameter = new Parameter();
          parameter.DmObject = dmparameter;
          parameter.parent = this;
          parameter.Id.Id = IDParameter;
          parameter.load();
          _parameter = parameter;
          parameter.ParentId = Id.strId;
          parameter.IsLabjack = true;
          parameter.LabjackChannel = labjackport.Channel;
          parameter.LabjackDivider = labjackport.Devider;
          // In is the inverse of Out.
          parameter.In = !labjackport.Out;
          parameter.LabjackType = labjackport.PortType;
        }
      }
      return _parameter;
    }



    public LabjackPort() : base(true)
    {

    }
  }
}
