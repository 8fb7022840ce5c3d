/*
 * Test database initializer that declares two other initializer types as dependencies and adds no
 * data of its own.
 */
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.Tech.BL.Modularity;
using System;
using System.Collections.Generic;

namespace Presentation.Test
{
    public partial class DBInitializerRecTests : IDBInitializer
    {
        public IEnumerable<Type> DependsOn => new[]{
            typeof(DBInitializerRec),
            typeof(DBInitializerGSTests)
        };

        /// <summary>
        /// The version argument is unused and the body is empty.
        /// </summary>
        public void InitData(string prevMetaDataVersion)
        {

        }
    }
}
