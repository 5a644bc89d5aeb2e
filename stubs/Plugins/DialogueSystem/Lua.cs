// Stand-in for the Dialogue System's Lua: the one Lua environment (a MoonSharp script) that holds
// the databases' Item table (also named Quest), the C# functions the game registers, and the
// conversations' Lua code run with Run().
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using MoonSharp.Interpreter;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
	public static class Lua
	{
		public struct Result
		{
			private DynValue value;

			public Result(DynValue value)
			{
				this.value = value;
			}

			public bool AsBool {
				get { return value.CastToBool(); }
			}
		}

		private static Script environment;

		// A new play session starts a new environment: no functions, items or quest states.
		static Lua()
		{
			Loop.onReset += () => environment = null;
		}

		internal static Script Environment {
			get {
				if (environment == null) {
					environment = new Script();
					Table items = new Table(environment);
					environment.Globals["Item"] = items;
					environment.Globals["Quest"] = items;
				}
				return environment;
			}
		}

		// Errors in the code are logged, as a conversation's Lua errors are, and give a nil result.
		public static Result Run(string luaCode)
		{
			try {
				return new Result(Environment.DoString(luaCode));
			} catch (Exception e) {
				Debug.LogError("Dialogue System: Lua code '" + luaCode + "' threw exception '" + e.Message + "'");
				return new Result(DynValue.Nil);
			}
		}

		// MoonSharp converts Lua's arguments to the method's parameter types and its result back.
		public static void RegisterFunction(string functionName, object target, MethodInfo method)
		{
			Environment.Globals[functionName] = DynValue.NewCallback(CallbackFunction.FromMethodInfo(Environment, method, target));
		}

		// "Entry 1 State" -> "Entry_1_State", as names become Lua table keys.
		internal static string TableIndex(string name)
		{
			StringBuilder sb = new StringBuilder(name ?? "");
			for (int i = 0; i < sb.Length; i++) {
				if (!char.IsLetterOrDigit(sb[i])) {
					sb[i] = '_';
				}
			}
			return sb.ToString();
		}

		internal static Table ItemTable(string itemName, bool create)
		{
			Table items = Environment.Globals.Get("Item").Table;
			string key = TableIndex(itemName);
			Table item = items.Get(key).Table;
			if (item == null && create) {
				item = new Table(Environment);
				items[key] = item;
			}
			return item;
		}

		// Fields become typed Lua values; values already set in Lua are kept.
		internal static void AddItem(Item item)
		{
			Table table = ItemTable(item.Name, true);
			foreach (Field field in item.fields) {
				string key = TableIndex(field.title);
				if (!table.Get(key).IsNil()) {
					continue;
				}
				if (field.type == FieldType.Number) {
					double number;
					double.TryParse(field.value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
					table[key] = number;
				} else if (field.type == FieldType.Boolean) {
					table[key] = string.Equals(field.value, "true", StringComparison.OrdinalIgnoreCase);
				} else {
					table[key] = field.value;
				}
			}
		}
	}
}
