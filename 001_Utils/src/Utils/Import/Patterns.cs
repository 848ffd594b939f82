/*
 * Enumerations for column data kinds and generated SQL script modes.
 */
using System;

namespace Utils.Import
{
	public enum ColumnDataType{String, Numeric, Date};
}
namespace Utils.Import
{
	public enum SQLScriptMode{InsertOnly, InsertIfNone, MasterAndChilds};
}
