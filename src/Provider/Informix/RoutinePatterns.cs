/*
 * Builds .NET regular-expression fragments as static strings and joins them into
 * CreateRoutinePattern, which matches a CREATE [DBA] PROCEDURE or FUNCTION header: a name token, a
 * parenthesized parameter list and an optional RETURNS or RETURNING column list. Named groups such
 * as DBOName, Parameter, ParameterName, ParameterType, ParamDirection, ReturnColumn, ColumnType,
 * ColumnName, Precision and Scale let a caller pull each part out of a match.
 */
using System;

namespace IBM.Data.Tools.Provider.Informix
{
    /// <summary>
    /// Holds only static pattern strings. Static field initializers run in textual order, so each
    /// pattern must be declared after every field it concatenates; an earlier reference would read
    /// null and add nothing to the pattern.
    /// </summary>
    internal class RoutinePatterns
    {
        internal static string OptionalWhitespacePattern = @"[\s]*";
        internal static string RequiredWhitespacePattern = @"[\s]+";
        internal static string OpenParenPattern = OptionalWhitespacePattern + @"\(";
        internal static string CloseParenPattern = OptionalWhitespacePattern + @"\)";
        internal static string TrailingTextPattern = @"(?<Gobble>)[.\n]*";
        internal static string CreatePattern = @"(?i)create" + RequiredWhitespacePattern;
        /// <summary>
        /// The DBA keyword is optional, but when present it must be followed by whitespace before
        /// PROCEDURE or FUNCTION.
        /// </summary>
        internal static string DbaPrefixPattern = @"((?i)dba" + RequiredWhitespacePattern + "){0,1}";
        internal static string ProcedureKeywordPattern = @"(?i)procedure" + RequiredWhitespacePattern;
        internal static string FunctionKeywordPattern = @"(?i)function" + RequiredWhitespacePattern;
        internal static string RoutineKeywordPattern = @"(?:" + ProcedureKeywordPattern + "|" + FunctionKeywordPattern + @")";
        /// <summary>
        /// Takes the whole non-space token, so a qualified name like "owner.name" stays in one
        /// group; when the text reads "name(x", backtracking gives the parenthesis back to
        /// OpenParenPattern.
        /// </summary>
        internal static string OwnerNamePattern = @"(?<DBOName>[\S]+)";
        internal static string OutPattern = @"((?i)out)";
        internal static string InOutPattern = @"((?i)inout)";
        /// <summary>
        /// The direction is optional. OUT needs one or more whitespace characters after it, while
        /// INOUT takes exactly one, and ParameterNamePattern's optional whitespace absorbs any
        /// more.
        /// </summary>
        internal static string ParamDirectionPattern = OptionalWhitespacePattern + @"(?<ParamDirection>" + OutPattern + RequiredWhitespacePattern + "|" + InOutPattern + @"[\s]){0,1}";
        /// <summary>
        /// A name starts with a letter or underscore, and later characters may also be digits or
        /// '$'.
        /// </summary>
        internal static string IdentifierPattern = @"[_a-zA-Z][_a-zA-Z0-9\$]*";
        
        internal static string DatePattern = "DATE";
        
        /// <summary>
        /// The '|' splits the string into whole alternatives, so the required whitespace joins only
        /// CHARACTER and VARYING. Every other type name here stands alone.
        /// </summary>
        internal static string CharTypePattern = "CHAR|CHARACTER" + RequiredWhitespacePattern + "VARYING|CHAR|LVARCHAR|NCHAR|NVARCHAR|VARCHAR";
        
        /// <summary>
        /// Likewise the whitespace binds only DOUBLE and PRECISION; alternatives are tried left to
        /// right, so INT8 is listed before INT and SERIAL8 before SERIAL.
        /// </summary>
        internal static string NumericTypePattern = "DECIMAL|DEC|NUMERIC|MONEY|SMALLINT|INTEGER|INT8|INT|SERIAL8|SERIAL|FLOAT|DOUBLE" + RequiredWhitespacePattern + "PRECISION|SMALLFLOAT|REAL";
        
        internal static string ByteTextTypePattern = @"(?i)REFERENCES" + RequiredWhitespacePattern + "BYTE|REFERENCES" + RequiredWhitespacePattern + "TEXT";
        
        internal static string LobTypePattern = "BLOB|CLOB";

        /// <summary>
        /// A comma between the types of a type list such as "integer,decimal(8,2)"; a comma inside
        /// parentheses does not separate.
        /// </summary>
        internal static string TypeListSeparatorPattern = @",(?![^(]*\))";

        /// <summary>
        /// Combines BLOB and CLOB with REFERENCES BYTE and REFERENCES TEXT.
        /// </summary>
        internal static string LargeObjectTypePattern = LobTypePattern + "|" + ByteTextTypePattern;

        internal static string PrecisionPattern = @"(?<Precision>\d+)";
        
        internal static string ScalePattern = @"(?<Scale>\d+)";

        internal static string PrecisionArgPattern = OpenParenPattern + OptionalWhitespacePattern + PrecisionPattern + OptionalWhitespacePattern + CloseParenPattern;
        
        internal static string ScaleArgPattern = OpenParenPattern + OptionalWhitespacePattern + ScalePattern + OptionalWhitespacePattern + CloseParenPattern;

        internal static string PrecisionScaleArgsPattern = OpenParenPattern + OptionalWhitespacePattern + PrecisionPattern + OptionalWhitespacePattern + "," + OptionalWhitespacePattern + ScalePattern + CloseParenPattern;
        
        internal static string OptionalPrecisionArgPattern = "(" + PrecisionArgPattern + "){0,1}";

        internal static string OptionalScaleArgPattern = "(?:" + ScaleArgPattern + "){0,1}";
        
        /// <summary>
        /// Accepts either "(p)" or "(p,s)", or nothing. For "(8,2)" the first alternative fails at
        /// the comma, so the second one sets Precision to 8 and Scale to 2.
        /// </summary>
        internal static string OptionalLengthArgsPattern = "(?:" + OptionalWhitespacePattern + PrecisionArgPattern + "|" + PrecisionScaleArgsPattern + "){0,1}";
        
        internal static string DateTimeFieldPattern = "(?:YEAR|MONTH|DAY|HOUR|MINUTE|SECOND|FRACTION)";
        
        /// <summary>
        /// For example "datetime year to fraction(3)" matches, with Scale captured as 3 from the
        /// optional argument after the last field.
        /// </summary>
        internal static string DateTimeTypePattern = "(?i)(datetime" + RequiredWhitespacePattern + DateTimeFieldPattern + RequiredWhitespacePattern + "TO" + RequiredWhitespacePattern + DateTimeFieldPattern + OptionalScaleArgPattern + ")";
        
        /// <summary>
        /// Unlike DATETIME, the first field may carry a precision, so "interval day(3) to second"
        /// captures Precision as 3.
        /// </summary>
        internal static string IntervalTypePattern = "(?i)(interval" + RequiredWhitespacePattern + DateTimeFieldPattern + OptionalWhitespacePattern + OptionalPrecisionArgPattern + OptionalWhitespacePattern + "TO" + RequiredWhitespacePattern + DateTimeFieldPattern + OptionalScaleArgPattern + ")";
        
        internal static string DateTimeOrIntervalPattern = "(?:" + DateTimeTypePattern + "|" + IntervalTypePattern + ")";
        
        internal static string SingleUnitTypePattern = @"(?<SingleUnitType>(?i)(:" + CharTypePattern + "|" + NumericTypePattern + "|" + LargeObjectTypePattern + "|" + DatePattern + "|BOOLEAN))";
        
        internal static string TypePattern = @"(?<Type>" + SingleUnitTypePattern + OptionalLengthArgsPattern + @")";
        
        internal static string ParameterNamePattern = OptionalWhitespacePattern + @"(?<ParameterName>" + IdentifierPattern + ")";
        
        /// <summary>
        /// Whitespace is required between the parameter name and its type, and DATETIME or INTERVAL
        /// is tried before the single-word types. Length arguments fall outside the ParameterType
        /// group, so they land in Precision and Scale.
        /// </summary>
        internal static string ParameterTypePattern = RequiredWhitespacePattern +
                                                        @"(?i)(?<ParameterType>" + DateTimeOrIntervalPattern + "|" + SingleUnitTypePattern + ")" + OptionalLengthArgsPattern;
        
        internal static string ParameterPattern = @"(?<Parameter>" + ParamDirectionPattern + ParameterNamePattern + ParameterTypePattern + ")";
        
        /// <summary>
        /// The outer '*' makes the whole list optional, so an empty pair of parentheses still
        /// matches. Each parameter adds a capture to the Parameter group, and a caller can walk
        /// those captures in order.
        /// </summary>
        internal static string RoutineParameterListPattern = @"(?<RoutineParameterList>" + ParameterPattern + @"(" +
                                      OptionalWhitespacePattern + "," + OptionalWhitespacePattern + ParameterPattern + ")*)*";
        
        internal static string ReturnsKeywordPattern = @"(?i)returns";
        
        internal static string ReturningKeywordPattern = @"(?i)returning";
        
        /// <summary>
        /// RETURNS is tried first, and it fails on "returning" at the seventh letter. Both keywords
        /// need whitespace after them.
        /// </summary>
        internal static string ReturnKeywordPattern = OptionalWhitespacePattern + "(?:" + ReturnsKeywordPattern + "|" + ReturningKeywordPattern + ")" + RequiredWhitespacePattern;
        
        internal static string ColumnNamePattern = @"(?<ColumnName>" + IdentifierPattern + ")";
        
        internal static string ColumnTypePattern = @"(?i)(?<ColumnType>" + DateTimeOrIntervalPattern + "|" + SingleUnitTypePattern + ")" + OptionalLengthArgsPattern;

        /// <summary>
        /// The optional "AS name" alias on a return column is captured in ColumnName.
        /// </summary>
        internal static string AliasPattern = "(" + RequiredWhitespacePattern + @"(?i)as" + RequiredWhitespacePattern + ColumnNamePattern + "){0,1}";
        
        internal static string ReturnColumnPattern = @"(?<ReturnColumn>" + ColumnTypePattern + AliasPattern + ")";
        
        internal static string ReturnColumnListPattern = @"(?<ReturnColumnList>" + ReturnColumnPattern + OptionalWhitespacePattern +
                                       @"(,"
                                    + OptionalWhitespacePattern + ReturnColumnPattern + OptionalWhitespacePattern + ")*)*";
        
        /// <summary>
        /// The whole clause is optional, so a header with no return list still matches.
        /// </summary>
        internal static string ReturnClausePattern = @"(?<ReturnClause>" + ReturnKeywordPattern + ReturnColumnListPattern + "){0,1}";
        
        /// <summary>
        /// The pattern has no anchors, so a match can begin anywhere in the searched text.
        /// </summary>
        internal static string CreateRoutinePattern = CreatePattern +
                                          DbaPrefixPattern +
                                          RoutineKeywordPattern +
                                          OwnerNamePattern +
                                          OpenParenPattern +
                                          RoutineParameterListPattern +
                                          CloseParenPattern +
                                          ReturnClausePattern;
    }
}
