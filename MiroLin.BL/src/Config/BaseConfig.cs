/*
 * Reads MachineId from the machineId app setting on each access, giving 98 when the setting is
 * missing or empty.
 */
using System;
using System.Configuration;


namespace MiroLin.BL.Config
{
  public class BaseConfig : IBaseConfig
  {
    public int MachineId
    {
      get
      {
        var machineId = ConfigurationManager.AppSettings["machineId"];
        return !string.IsNullOrEmpty(machineId) ? Int32.Parse(machineId) : 98;
      }
    }
  }
}
