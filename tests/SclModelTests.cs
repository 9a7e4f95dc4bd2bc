/*
 * Checks the logical-node template classes of both editions by reflection. It constructs each
 * class, walks its data-object and data-attribute properties, and asserts the id, cdc and name
 * nesting, distinct integer enumeration ords, and that [Required] members are set. Further tests
 * pin the unit and multiplier enumerations, the two-way conversion between Value and tValue, which
 * members are marked Required, and how a substituted value links to its value type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IEC61850.SCL.ED2A1;
using Xunit;
using ALNELIO = IEC61850.SCL.ALNELIO;

namespace Tests
{
	public class SclModelTests
	{
		/// <summary>
		/// Matches the attribute by type name only, so a RequiredAttribute from any namespace
		/// counts.
		/// </summary>
		static bool IsRequired(PropertyInfo p) =>
			p.GetCustomAttributes(true).Any(a => a.GetType().Name == "RequiredAttribute");

		/// <summary>
		/// Yields each public property whose type is T or derives from it, together with its
		/// current value, which may be null. Reading the value runs the property getter.
		/// </summary>
		static IEnumerable<(PropertyInfo Prop, T Value)> Members<T>(object owner) where T : class =>
			owner.GetType().GetProperties().Where(p => typeof(T).IsAssignableFrom(p.PropertyType))
				.Select(p => (p, (T)p.GetValue(owner)));

		[Fact]
		public void LogicalNodesOfBothEditionsBuildTheirDataTypeTemplates()
		{
			var ggio = new GGIO("GGIO1", "IED1");
			Assert.Equal(("GGIO1", "GGIO", "IED1"), (ggio.id, ggio.lnClass, ggio.iedType));
			// A data-object id is the node id followed by the DO name: "GGIO1" + "Ind" gives
			// "GGIO1Ind".
			Assert.Equal(("GGIO1Ind", "SPS", "IED1"), (ggio.Ind.id, ggio.Ind.cdc, ggio.Ind.iedType));
			Assert.Equal(tFCEnum.ST, ggio.Ind.stVal.fcEnum);
			Assert.Equal(tFCEnum.SV, ggio.Ind.subVal.fcEnum);
			Assert.Equal(tBasicTypeEnum.INT32, ggio.IntIn.stVal.bTypeEnum);

			var cswi = new ALNELIO.CSWI("CSWI1", "IED1");
			Assert.Equal(("CSWI1Pos", "DPC"), (cswi.Pos.id, cswi.Pos.cdc));
			Assert.Equal(tBasicTypeEnum.Dbpos, cswi.Pos.stVal.bTypeEnum);
			Assert.Equal(new[] { "0:intermediate_state", "1:off", "2:on", "3:bad_state" },
				cswi.Pos.stVal.EnumVal.Select(e => e.ord + ":" + e.Value));
			Assert.Equal("CSWI1PosOperorigin", cswi.Pos.Oper.origin.id);
			Assert.Equal(tFCEnum.CF, cswi.Pos.ctlModel.fcEnum);
			Assert.Equal("status_only", cswi.Pos.ctlModel.ctlModels.Value);
			Assert.Equal(ctlModelsEnum.status_only, cswi.Pos.ctlModel.tValue);
		}

		// Every LN of both editions: ids nest (lnType + DO name, DO id + struct name), each DO's cdc is its
		// class, enumerations have distinct integer ords, and [Required] members exist after construction.
		[Fact]
		public void EveryLogicalNodeFollowsTheTemplateRules()
		{
			var lnTypes = typeof(CommonLogicalNode).Assembly.GetTypes()
				.Where(t => t.IsSubclassOf(typeof(CommonLogicalNode))).ToList();
			// Counts every CommonLogicalNode subclass in that assembly, so adding or removing a
			// logical-node class changes this number.
			Assert.Equal(39, lnTypes.Count);
			foreach (var t in lnTypes)
			{
				// Each class needs a public constructor taking two strings, or CreateInstance
				// throws.
				var ln = (CommonLogicalNode)Activator.CreateInstance(t, "LN1", "IED1");
				Assert.Equal((t.Name, "LN1"), (ln.lnClass, ln.id));
				foreach (var (prop, dobj) in Members<ALNELIO.DOData>(ln))
				{
					Assert.True(dobj != null, t.FullName + "." + prop.Name);
					// For example, CSWI's Pos on "LN1" must have id "LN1Pos", name "Pos" and cdc
					// "DPC".
					Assert.Equal(("LN1" + prop.Name, prop.Name, dobj.GetType().Name), (dobj.id, dobj.name, dobj.cdc));
					CheckAttributes(dobj, dobj.id, t.FullName + "." + prop.Name);
				}
			}
		}

		static void CheckAttributes(object owner, string ownerId, string path)
		{
			foreach (var (prop, da) in Members<DADataType>(owner))
			{
				// A null attribute passes only when its property is not Required.
				if (da == null) { Assert.False(IsRequired(prop), path + "." + prop.Name + " is required"); continue; }
				if (da.bTypeEnum == tBasicTypeEnum.Struct)
				{
					// A struct's id must extend its owner's id, and its own members are then
					// checked against that id.
					Assert.True(da.id.StartsWith(ownerId), path + "." + prop.Name + " id " + da.id);
					CheckAttributes(da, da.id, path + "." + prop.Name);
				}
				if (da.EnumVal != null)
					Assert.Equal(da.EnumVal.Length, da.EnumVal.Select(e => int.Parse(e.ord)).Distinct().Count());
			}
		}

		[Fact]
		public void UnitEnumerationsCarryTheStandardCodes()
		{
			var unit = new SIUnit();
			Assert.Equal("A", unit.Value);
			Assert.Contains(unit.EnumVal, e => e.ord == "5" && e.Value == "A");
			Assert.Contains(unit.EnumVal, e => e.ord == "29" && e.Value == "V");
			var mult = new multiplier();
			Assert.Contains(mult.EnumVal, e => e.ord == "3" && e.Value == "k");
			Assert.Contains(mult.EnumVal, e => e.ord == "-3" && e.Value == "m");
			Assert.Equal(21, mult.EnumVal.Length);

			// Setting either property updates the other.
			mult.tValue = tUnitMultiplierEnum.M;
			Assert.Equal("M", mult.Value);
			mult.Value = "k";
			Assert.Equal(tUnitMultiplierEnum.k, mult.tValue);
			mult.Value = "kilo";
			// Setting a Value that is not an enum name succeeds, and the error appears only when
			// tValue is read.
			Assert.Throws<ArgumentException>(() => mult.tValue);
		}

		[Fact]
		public void RequiredMarksTheMandatoryMembers()
		{
			bool Req(Type t, string name) => IsRequired(t.GetProperty(name));
			Assert.True(Req(typeof(ALNELIO.CSWI), "Pos"));
			Assert.False(Req(typeof(ALNELIO.CSWI), "PosA"));
			Assert.True(Req(typeof(DPC), "stVal") && Req(typeof(DPC), "ctlModel"));
			Assert.False(Req(typeof(DPC), "subVal"));
			Assert.True(Req(typeof(Unit), "SIUnit"));
			Assert.False(Req(typeof(Unit), "multiplier"));
		}

		[Fact]
		public void SubstitutedValueIsLinkedToItsValueType()
		{
			var isc = new ISC("TapChg", "ATCC1", "IED1");
			var link = (ValWithTrans)isc.subVal.LinkSDIDADataTypeBDA;
			// The id joins the node id, the DO name, the DA name and the type name: ATCC1 + TapChg
			// + subVal + ValWithTrans.
			Assert.Equal("ATCC1TapChgsubValValWithTrans", link.id);
			Assert.Equal("ATCC1TapChgvalWTrValWithTrans", isc.valWTr.ValWithTrans.id);
		}
	}
}
