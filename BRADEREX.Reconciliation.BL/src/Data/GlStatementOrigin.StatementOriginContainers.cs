using System.Collections.Generic;
using System.Linq;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data
{
    /// <summary>
    /// Контейнер выданности банковских проводок.
    /// </summary>
    [DisplayResource(typeof(SR))]
    public class BnkStatementOrigin : BaseOriginContainer
    {
        /// <summary>
        /// Parameterless constructor used when the object is materialised without an origin.
        /// </summary>
        public BnkStatementOrigin() { }
        public BnkStatementOrigin(byte id) : base(id) { }
        // NOTE: проверки на null нет для того, чтобы и пользовательский и конструктор NHibernate мог создать объект
        public BnkStatementOrigin(IOriginInstance origin) : base(origin) { }

        /// <summary>
        /// Предустановленный для конкретного типа проводки.
        /// </summary>
        public static BnkStatementOrigin Default { get; } = new BnkStatementOrigin(3);
    }

    /// <summary>
    /// Конвертер для сохранения контейнера в виде строки в поле БД.
    /// </summary>
    public class BnkStatementOriginNHibMap : BaseOriginNHibMap<BnkStatementOrigin> { }

    /// <summary>
    /// Валидатор контейнера.
    /// </summary>
    public class BnkStatementOriginValidator : BaseOriginValidator<BnkStatementOrigin> { }


    /// <summary>
    /// Like BnkStatementOrigin, but InitialOrCorrection is also a valid origin.
    /// </summary>
    public class BnkStatementBalanceImpactOrigin : BnkStatementOrigin
    {
        public BnkStatementBalanceImpactOrigin() { }
        public BnkStatementBalanceImpactOrigin(byte id) : base(id) { }
        // NOTE: проверки на null нет для того, чтобы и пользовательский и конструктор NHibernate мог создать объект
        public BnkStatementBalanceImpactOrigin(IOriginInstance origin) : base(origin) { }

        /// <summary>
        /// Доступные элементы для указанного контейнера.
        /// </summary>
        protected override ISet<IOriginInstance> InitOriginInstances() =>
            base.InitOriginInstances().Append(new InitialOrCorrectionOrigin()).ToHashSet();

        /// <summary>
        /// Предустановленный для конкретного типа проводки.
        /// </summary>
        public static BnkStatementBalanceImpactOrigin Default { get; } = new BnkStatementBalanceImpactOrigin(3);
    }

    /// <summary>
    /// Конвертер для сохранения контейнера в виде строки в поле БД.
    /// </summary>
    public class BnkStatementBalanceImpactOriginNHibMap : BaseOriginNHibMap<BnkStatementBalanceImpactOrigin> { }

    /// <summary>
    /// Валидатор контейнера.
    /// </summary>
    public class BnkStatementBalanceImpactOriginValidator : BaseOriginValidator<BnkStatementBalanceImpactOrigin> { }


    /// <summary>
    /// Контейнер выданности проводок ГК.
    /// </summary>
    [DisplayResource(typeof(SR))]
    public class GlStatementOrigin : BaseOriginContainer
    {
        /// <summary>
        /// Parameterless constructor used when the object is materialised without an origin.
        /// </summary>
        public GlStatementOrigin() { }
        public GlStatementOrigin(byte id) : base(id) { }
        // NOTE: проверки на null нет для того, чтобы и пользовательский и конструктор NHibernate мог создать объект
        public GlStatementOrigin(IOriginInstance origin) : base(origin) { }

        /// <summary>
        /// Предустановленный для конкретного типа проводки.
        /// </summary>
        public static GlStatementOrigin Default { get; } = new GlStatementOrigin(3);
    }

    /// <summary>
    /// Конвертер для сохранения контейнера в виде строки в поле БД.
    /// </summary>
    public class GlStatementOriginNHibMap : BaseOriginNHibMap<GlStatementOrigin> { }

    /// <summary>
    /// Валидатор контейнера.
    /// </summary>
    public class GlStatementOriginValidator : BaseOriginValidator<GlStatementOrigin> { }


    /// <summary>
    /// Like GlStatementOrigin, but InitialOrCorrection is also a valid origin.
    /// </summary>
    public class GlStatementBalanceImpactOrigin : GlStatementOrigin
    {
        public GlStatementBalanceImpactOrigin() { }
        public GlStatementBalanceImpactOrigin(byte id) : base(id) { }
        // NOTE: проверки на null нет для того, чтобы и пользовательский и конструктор NHibernate мог создать объект
        public GlStatementBalanceImpactOrigin(IOriginInstance origin) : base(origin) { }

        /// <summary>
        /// Доступные элементы для указанного контейнера.
        /// </summary>
        protected override ISet<IOriginInstance> InitOriginInstances() =>
            base.InitOriginInstances().Append(new InitialOrCorrectionOrigin()).ToHashSet();

        /// <summary>
        /// Предустановленный для конкретного типа проводки.
        /// </summary>
        public static GlStatementBalanceImpactOrigin Default { get; } = new GlStatementBalanceImpactOrigin(3);
    }

    /// <summary>
    /// Конвертер для сохранения контейнера в виде строки в поле БД.
    /// </summary>
    public class GlStatementBalanceImpactOriginNHibMap : BaseOriginNHibMap<GlStatementBalanceImpactOrigin> { }

    /// <summary>
    /// Валидатор контейнера.
    /// </summary>
    public class GlStatementBalanceImpactOriginValidator : BaseOriginValidator<GlStatementBalanceImpactOrigin> { }

}
