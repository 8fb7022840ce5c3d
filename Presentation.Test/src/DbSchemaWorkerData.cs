/*
 * A plain settings holder for a schema worker: its job type, connection string, locale for initial
 * data and an ID range threshold.
 */
using System;
using BRADEREX.Cash.BL;
using BRADEREX.GeneralSetup.BL;
using Newtonsoft.Json;
using MiroLin.BL;

namespace Presentation.Test
{
    #region Definitions

    public class DbSchemaWorkerData
    {
        public DbSchemaWorkerDataType Type { get; set; }
        public string ConnectionString { get; set; }
        public string LocaleForDataInit { get; set; }
        public double IdRangeExceedThreshold { get; set; }
    }

    #endregion
}
