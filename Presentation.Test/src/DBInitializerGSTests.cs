/*
 * Implements the database initializer interface for the test project; it names DBInitializerGS as
 * its only dependency and leaves every initialization method empty.
 */
using System;
using System.Collections.Generic;
using Moq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Modularity;


namespace Presentation.Test
{
    public class DBInitializerGSTests : IDBInitializer
    {
        /// <summary>
        /// Each read of this property builds a new one-element array.
        /// </summary>
        public IEnumerable<Type> DependsOn => new[] { typeof(DBInitializerGS) };

        /// <summary>
        /// The previous metadata version argument is never read.
        /// </summary>
        public void InitData(string prevMetaDataVersion)
        {

        }

        public void InitDataExample()
        {
        }

        public void InitDataUITest()
        {
        }

    }
}
