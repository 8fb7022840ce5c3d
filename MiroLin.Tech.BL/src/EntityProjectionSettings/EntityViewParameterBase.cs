/*
 * Base for entity view column parameters that can carry a column function. The live function is a
 * FieldExpression held in a private field, and its persisted form is the ColumnFunction property,
 * a JSON ColumnFunctionDTO produced and read through the global AutoMapper mapper. Callers attach
 * a function with ProcessColumnWithFunction or AddColumnFormatFunction, which looks up the
 * definition in EntityViewColumnFuctionHelper, builds the expression and adds its arguments.
 * Derived classes supply the column name and type.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    [DisplayResource(typeof(SR))]
    public abstract class EntityViewParameterBase : EntityProjectionSettingParameter, IEntityViewColumn, IOrderedEntityViewParameter
    {
        protected EntityViewParameterBase()
        {
        }

        protected EntityViewParameterBase(PropertyPathInfo pathInfo) : base(pathInfo)
        {
        }

        private FieldExpression _columnExpression;
        /// <summary>
        /// Resolved from the IoC container only when ColumnFunction first needs it.
        /// </summary>
        private readonly Lazy<IMapper> _mapper = new Lazy<IMapper>(() => IocContainer.Get<IMapperHelper>().GlobalMapper);

        public virtual EntityViewParameters Owner { get; set; }

        public virtual string Caption { get; set; }
        public virtual int Order { get; set;}

        /// <summary>
        /// Read-only here; it changes through SetColumnExpression, the add methods or the
        /// ColumnFunction setter.
        /// </summary>
        [SkipPropertyInMapping] public virtual FieldExpression ColumnExpression
        {
            get { return _columnExpression; }
        }
        public virtual string ColumnFunction
        {
            get
            {
                // Serializes only expressions that IsColumnWithFuction reports as functions; for
                // any other expression, or none, the stored value is null.
                return ColumnExpression?.IsColumnWithFuction() == true ? 
                       JSON.SerializeObject(_mapper.Value.Map<ColumnFunctionDTO>(ColumnExpression)) : 
                       null;
            }
            set
            {
                // Null or empty input is ignored rather than clearing the expression, so loading a
                // null column keeps any expression already set.
                if(String.IsNullOrEmpty(value))
                    return;

                var columnFunctionDTO = JSON.DeserializeObject<ColumnFunctionDTO>(value);
                _columnExpression = _mapper.Value.Map<FieldExpression>(columnFunctionDTO);
            }
        }

        /// <summary>
        /// Replaces any current expression, then adds the string form of the property path as its
        /// first argument. The result is a new EntityViewColumnWithExpression built with no
        /// arguments.
        /// </summary>
        public virtual EntityViewColumnWithExpression AddColumnExpression(string expressionName,
                                                                           string expression,
                                                                           ColumnFunction columnFunction = MiroLin.BL.DB.ColumnFunction.None,
                                                                           Type returnType = null,
                                                                           ColumnFunctionValueParser columnFunctionLocalization = null)
        {
            SetColumnExpression(new FieldExpression(expressionName, expression, returnType, columnFunction, columnFunctionLocalization));
            ColumnExpression.AddFieldExpressionArgument((string)GetPropertyPathInfo());
            return new EntityViewColumnWithExpression();
        }
        public virtual EntityViewColumnWithExpression AddColumnFormatFunction(ColumnFunctionDTO columnFunction)
        {
            // Example: a Year DTO gives the YEAR({0}) entry and a name made of the path field
            // name, "_" and the function text, and the expression ends with the path as its only
            // argument. For Substring, the DTO's argument values follow the path.
            var columnsFunctionDefinition  = EntityViewColumnFuctionHelper.GetFunctionDefinition(columnFunction);
            var columnFunctionExpressionName = EntityViewColumnFuctionHelper.GenerateColumnFunctionExpressionName(GetPropertyPathInfo(), columnsFunctionDefinition.ColumnFunction);
            var viewExpressionSettings = AddColumnExpression(columnFunctionExpressionName, 
                                                            columnsFunctionDefinition.FunctionTemplate, 
                                                            columnsFunctionDefinition.ColumnFunction, 
                                                            columnsFunctionDefinition.ReturnType,
                                                            columnsFunctionDefinition.ValueParser);

            // DTO argument values are appended after the path, in the DTO's order, to fill {1},
            // {2} and further placeholders in the template.
            foreach (var functionExpressionArgument in columnFunction.Arguments
                                                                .Select(a => a.Value))
                ColumnExpression.AddFieldExpressionArgument(functionExpressionArgument);

            return viewExpressionSettings;
        }
        public virtual void ProcessColumnWithFunction(ColumnFunctionDTO columnFunctionDTO)
        {
            // A null DTO or ColumnFunction.None clears the expression, because passing None to
            // AddColumnFormatFunction would throw in the helper's list lookup.
            if(columnFunctionDTO != null && columnFunctionDTO.ColumnFunction != MiroLin.BL.DB.ColumnFunction.None)
                AddColumnFormatFunction(columnFunctionDTO);
            else
                SetColumnExpression(null);
        }

        public virtual void SetColumnExpression(FieldExpression columnExpression)
        {
            _columnExpression = columnExpression;
        }
        
        public abstract Type GetColumnType();
        public abstract string GetColumnName();
    }
}
