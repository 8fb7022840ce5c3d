/*
 * Carries a column function between the stored field expression and the grid configuration. The
 * profile maps a FieldExpression to this DTO, converting its return type through the helper, and
 * maps back by rebuilding a FieldExpression from the function definition the helper finds for the
 * DTO, then copying the DTO's arguments onto it.
 */
using System.Collections.Generic;
using MiroLin.BL.DB;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>A column function as stored and sent to the grid configuration: its kind, expression and arguments.</summary>
    public class ColumnFunctionDTO
    {
        public string Name { get; set; }
        public ColumnFunction ColumnFunction { get; set; }
        public string Expression { get; set; }
        public ColumnFunctionReturnType ReturnType { get; set; }
        /// <summary>
        /// Starts empty so ToExpression can copy the arguments of a DTO that lists none.
        /// </summary>
        public IList<FieldExpressionArgument> Arguments { get; set; } = new List<FieldExpressionArgument>();
    }

    public class ColumnFunctionDTOProfile : AutoMapper.Profile
    {
        public ColumnFunctionDTOProfile()
        {
            CreateMap<FieldExpression, ColumnFunctionDTO>()
                .ForMember(d => d.ReturnType, o => o.MapFrom(s => EntityViewColumnFuctionHelper.GetColumnFunctionReturnType(s.ReturnType)));
            // ConvertUsing builds the whole FieldExpression in ToExpression; no member is mapped
            // by convention.
            CreateMap<ColumnFunctionDTO, FieldExpression>().ConvertUsing(dto => ToExpression(dto));
        }

        private static FieldExpression ToExpression(ColumnFunctionDTO dto)
        {
            var def = EntityViewColumnFuctionHelper.GetFunctionDefinition(dto);
            // Template, return type, function and parser come from the definition, not from the
            // DTO's own Expression or ReturnType.
            var res = new FieldExpression(dto.Name, def.FunctionTemplate, def.ReturnType, def.ColumnFunction, def.ValueParser);
            foreach (var a in dto.Arguments) res.Arguments.Add(a);
            return res;
        }
    }
}

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>CSS classes and Kendo format strings ({0} is the cell content) a grid column is shown with.</summary>
    public class EntityViewColumnCustomDisplaySettings
    {
        public string CellClass { get; set; }
        public string HeaderClass { get; set; }
        public string FooterClass { get; set; }
        public string FormatKendoCellTitle { get; set; }
        public string FormatKendoCellValueAfterDisplay { get; set; }
    }
}
