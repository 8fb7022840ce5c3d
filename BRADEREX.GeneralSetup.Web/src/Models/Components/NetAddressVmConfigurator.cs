/*
 * Sets how a network address component is displayed: once the base display setup has run, Main,
 * Type, Address and Comment are placed together in one property group, in that order.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.Components
{
    /// <summary>
    /// Конфигурация представления компонента  адреса
    /// </summary>
    /// <typeparam name="TComponent">Тип компонента</typeparam>
    /// <typeparam name="TEntity">Тип сущности</typeparam>
    /// <typeparam name="TId">Тип идентификатора</typeparam>
    public class NetAddressVmConfigurator<TComponent, TEntity, TId> : VMConfigurator<TComponent, TId>
        where TComponent : NetAddress<TId, TEntity>, new()
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Конфигурация представления
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs before the four definitions below are applied.
            base.InitializeCustomDisplay();

            // группа для представления компонентов
            var group = new PropertyGroup();

            // Main gets order 0, and each later property pre-increments the counter, giving Type
            // 1, Address 2 and Comment 3.
            var orderIndex = 0;
            Define(e => e.Main).SetPropertyOrder(orderIndex).SetGroup(group);

            Define(e => e.Type).SetPropertyOrder(++orderIndex).SetGroup(group);

            Define(e => e.Address).SetPropertyOrder(++orderIndex).SetGroup(group);

            Define(e => e.Comment).SetPropertyOrder(++orderIndex).SetGroup(group);
        }
    }
}
