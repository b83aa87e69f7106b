/*
 * Builds and serves an iMAC module catalogue, and converts between raw register integers and the
 * text a user sees and types. At construction it reads roll-call names from module.txt, builds a
 * 64-slot table of module types and builds a 25-entry Gasguard2 sub-type table. Each type holds
 * version actions, parameter rules indexed by block and sub type, and register rules indexed by
 * sub type. Callers fetch a type with ModuleType_GetInfo, narrow it with the two rule getters, and
 * pass the chosen item to String_FromInt or Int32_FromString. Other helpers read running and
 * status words from a Modbus map, keep a private copy of a raw map, load SLP PDCT register and bit
 * names into a dictionary, and pack or unpack bit fields that span 16-bit parameter words. The
 * constructor must run before anything else: it creates the Utils helper that the file reads go
 * through, and every lookup indexes the two tables without a null check.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// Implements IDisposable only to pass disposal on to its Utils helper. The type tables, the PDCT
/// dictionary and the Modbus copy are ordinary managed data and hold nothing that needs releasing.
/// </summary>
class ImacUtils : IDisposable
{
	/// <summary>
	/// Holds every line of module.txt in file order, with line n at index n - 1. Quoted STRING
	/// lines are cut down to their name text. After a failed or empty read it is a one-slot array
	/// holding null, and every roll-call lookup then returns Unknown.
	/// </summary>
	string[] module_txt_names;
	/// <summary>
	/// Added to a module type number to find that type's line in module_txt_names. It stays -1
	/// until a line starting with STRING and containing ;1 is seen. Once it is set it is never
	/// searched for again, so a later load reuses the value found in the first file.
	/// </summary>
	int      module_txt_names_offset;
	/// <summary>
	/// Creates the stream readers for module.txt and does the percent-or-ppm to 4–20 conversion.
	/// The constructor creates it first, because building the type table already reads module.txt
	/// through it.
	/// </summary>
	Utils    utils;
	/// <summary>
	/// Has one slot per module type number, 0 to 63, filled in by ModuleType_Init. Several slots
	/// hold a reference to the same parm_rules array as the slot before them rather than a copy.
	/// </summary>
	ImacModuleTypeRules[] module_types;
	/// <summary>
	/// Holds one rule per Gasguard2 sensor sub type, indexed by sub-type number from 0 to 24. Entry
	/// 0 is returned for any number out of range.
	/// </summary>
	GG2_Sub_Type_Rule[]   gg2_sub_type_rules;
	/// <summary>
	/// Maps each register address to its name and bit names from the last PDCT file loaded. It
	/// stays null until the first successful SLP_PDCT_File_Load.
	/// </summary>
	Dictionary<int, SLP_PDCT_Item> slp_pdct_dic;
	/// <summary>
	/// Replaced by a copy in ModbusMap_RawPushCopy. It stays a private buffer after each
	/// push.
	/// </summary>
	ushort[] modbus_map_raw;

	/// <summary>
	/// Fills module_types with fixed rules, one block of statements per type in type order. Each
	/// parm_rules value is indexed [parameter block][sub type][item], and every innermost list has
	/// four items with the address first. reg_rules is indexed by sub type. A type that shows
	/// another register of the same module takes the previous slot's parm_rules array by reference,
	/// so an edit made through one slot of such a chain is seen by all of them.
	/// </summary>
	void ModuleType_Init()
	{
		// Roll-call names come from module.txt, so the file is read before the first type is
		// built. If no reader can be made, every type gets the name Unknown.
		if (module_txt_names == null)
		{
			ModuleTxt_Open();
		}

		// Sized for type numbers 0 to 63. ModuleType_GetInfo sends any higher code to slot 0, so
		// no slot may be left null.
		module_types = new ImacModuleTypeRules[64];

		// These locals are reused for every type. Each new[] below makes a fresh array, so
		// reassigning a local later never changes a slot that is already filled. Only the explicit
		// copies of module_types[n].parm_rules share arrays.
		ImacModuleType_Item[] parm_rules1, parm_rules2, parm_rules3, parm_rules4, parm_rules5, parm_rules6, parm_rules7, parm_rules8;
		ImacModuleType_Item[] parm_rules9, parm_rules10, parm_rules11, parm_rules12, parm_rules13, parm_rules14, parm_rules15, parm_rules16;
		ImacModuleType_Item[] reg_rule;
		ImacModuleTypeRules imt;
		ImacModuleType_Item[][] pr1, pr2, pr3, pr4, pr5;
		ImacModuleType_Item[][][] pr;
		ImacModuleType_Version[] versions;

		// Type 00 - Undefined #0
		imt = new ImacModuleTypeRules(0, MOD_TYPE_GROUP.GENERAL, "Undefined #0", "Data", ModuleTxt_GetRollCallName(0), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		// Slot 0 is also the fallback that ModuleType_GetInfo returns for unknown codes. Its
		// roll-call name is always Unknown, because ModuleTxt_GetRollCallName rejects module
		// number 0.
		module_types[0] = imt;

		// A type with no version-specific handling gets a single entry of 0, 0 with action NONE.
		// Types with actions list one entry per version and action instead.
		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[0].versions = versions;

		// Each item gives a data type, a flag, a lower and an upper limit in raw register units, a
		// second flag and a label. W items display as four hex digits and uInt_5 items as plain
		// decimals, so the limit 65535 shows as FFFF on a W item.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Unknown"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Unknown"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Unknown")
		};
		// Builds one block holding one sub-type list. Every sub-type number therefore gets this
		// list from ModuleTypeItem_GetParmsRules, because a sub type past the end falls back to
		// list 0.
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[0].parm_rules = pr;
		// Stores a single register rule, which ModuleTypeItem_GetRegRules returns for every sub
		// type of this type. The Bin_b04by4 rule shows the register as four groups of four bits.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 65535, false, "Data")};
		module_types[0].reg_rules = reg_rule;

		// Type 01 - Controller
		imt = new ImacModuleTypeRules(1, MOD_TYPE_GROUP.GENERAL, "Controller", "Slave mode flags", ModuleTxt_GetRollCallName(1), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[1] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[1].versions = versions;

		// Has the same layout as type 0 with different labels. The three W words show in hex.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Factory use")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[1].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 65535, false, "Flags")};
		module_types[1].reg_rules = reg_rule;

		// Type 02 - TCD2
		imt = new ImacModuleTypeRules(2, MOD_TYPE_GROUP.GENERAL, "TCD2", "Control & Input", ModuleTxt_GetRollCallName(2), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[2] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[2].versions = versions;

		// The address limits here are 1 and 255 rather than 0 and 255, so an address of 0 fails
		// the range check when typed against this item.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 1, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[2].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 771, false, "Control & Input")};
		module_types[2].reg_rules = reg_rule;

		// Type 03 - legacy EOL (+ new CEOL)
		imt = new ImacModuleTypeRules(3, MOD_TYPE_GROUP.GENERAL, "EOL", "Status", ModuleTxt_GetRollCallName(3), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[3] = imt;

		// One version can carry several actions: 1, 5 appears five times here with a different
		// action each time, and 4, 0 appears once. A lookup by version has to be ready for more
		// than one match.
		versions = new[]
		{
			new ImacModuleType_Version(1, 5, ImacModule_Version_Action.LEGACY_AUSEX),
			new ImacModuleType_Version(1, 5, ImacModule_Version_Action.RECOMMEND_UPGRADE),
			new ImacModuleType_Version(1, 5, ImacModule_Version_Action.DISP_PARM2_HEX),
			new ImacModuleType_Version(1, 5, ImacModule_Version_Action.DISP_PARM3_HEX),
			new ImacModuleType_Version(1, 5, ImacModule_Version_Action.DISP_PARM4_HEX),

			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[3].versions = versions;
		// The address limits are 0 and 0, so any typed address other than 0 fails the range check
		// in Int32_FromString. Types 4, 33, 51, 52 and 53 use the same 0 to 0 address.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 0, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Invalid symbols"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Checksum errors"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[3].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Status")};
		module_types[3].reg_rules = reg_rule;

		// Type 04 - SQM
		imt = new ImacModuleTypeRules(4, MOD_TYPE_GROUP.GENERAL, "SQM", "Control & Flags", ModuleTxt_GetRollCallName(4), ImacSubType_ValueSource.ALWAYS_ZERO, 380000, new string[]{""});
		// The number after ALWAYS_ZERO differs from type to type: 380000 here, 1000000 for most
		// types, and 250000, 212000, 488000 or 5000000 for a few others.
		module_types[4] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.RECOMMEND_UPGRADE),
			new ImacModuleType_Version(4, 1, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[4].versions = versions;

		// The seconds type is printed and parsed as a plain whole number with no scaling, so the
		// relay delay is typed and shown directly as 0 to 75.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 0, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.seconds, false, 0, 75, true, "Relay energize delay time"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Checksum errors"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[4].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Control & Flags")};
		module_types[4].reg_rules = reg_rule;

		// Type 05 - DI2/4
		imt = new ImacModuleTypeRules(5, MOD_TYPE_GROUP.GENERAL, "DI2/4", "Input", ModuleTxt_GetRollCallName(5), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[5] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[5].versions = versions;

		// The SWx bits invert item is a Bin_b04by4 item limited to 15, the four low bits. At its
		// maximum it shows as 0000 0000 0000 1111.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 15, true, "SWx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[5].parm_rules = pr;
		// The input register is limited to 0 to 15 to match the four switch inputs named in the
		// label. 15 shows as 0000 0000 0000 1111.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 15, false, "Input (SW4321)")};
		module_types[5].reg_rules = reg_rule;

		// Type 06 - IIM-OLC
		imt = new ImacModuleTypeRules(6, MOD_TYPE_GROUP.GENERAL, "IIM-OLC", "Input", ModuleTxt_GetRollCallName(6), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[6] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[6].versions = versions;

		// The third word is a W item with limits 100 and 65380. It shows as four hex digits, so
		// its lower limit 100 appears as 0064.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 31, true, "SWx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, true, 100, 65380, true, "(MSB)L1A Address, (LSB)Output register address"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[6].parm_rules = pr;
		// The register limit is 255, so all eight low bits may be set: 255 shows as 0000 0000 1111
		// 1111.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 255, false, "(b6)AlineMonitorFast, (b5)AlineMonitorSlow, Input (SW54321")};
		module_types[6].reg_rules = reg_rule;

		// Type 07 - LIM Module
		imt = new ImacModuleTypeRules(7, MOD_TYPE_GROUP.GENERAL, "LIM Module", "Indication", ModuleTxt_GetRollCallName(7), ImacSubType_ValueSource.ALWAYS_ZERO, 250000, new string[]{});
		module_types[7] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[7].versions = versions;

		// All three words after the address are editable W items over the full 0 to 65535 range.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Multi-purpose"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Multi-purpose"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Multi-purpose")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[7].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 65535, false, "Indication register")};
		module_types[7].reg_rules = reg_rule;

		// Type 08 - TCD4 (Long)
		imt = new ImacModuleTypeRules(8, MOD_TYPE_GROUP.GENERAL, "TCD4 (Long)", "Input", ModuleTxt_GetRollCallName(8), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[8] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[8].versions = versions;

		// Has the same layout as types 9, 38 and, apart from the last item, 14 and 15. Each type
		// still gets its own arrays, so changing one of them does not affect the others.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 15, true, "SWx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[8].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 15, false, "Input (SW4321)")};
		module_types[8].reg_rules = reg_rule;

		// Type 09 - TCD4
		imt = new ImacModuleTypeRules(9, MOD_TYPE_GROUP.GENERAL, "TCD4", "Input", ModuleTxt_GetRollCallName(9), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[9] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[9].versions = versions;

		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 15, true, "SWx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[9].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 15, false, "Input (SW4321)")};
		module_types[9].reg_rules = reg_rule;

		// Type 10 - RTD3
		imt = new ImacModuleTypeRules(10, MOD_TYPE_GROUP.GENERAL, "RTD3", "Flags", ModuleTxt_GetRollCallName(10), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[10] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[10].versions = versions;

		// RTD3 has four parameter blocks. The inline index notes give each item's position within
		// its four-item list. Rtd3_DegC is shown and typed in tenths: 1600 shows as 160.0, and the
		// alarm limits -1504 and 6496 show as -150.4 and 649.6.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"), // Address (index 0)
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 1, 240, true, "Sample rate"), //Sample rate (index 1)
			new ImacModuleType_Item(ImacData_Type.Rtd3_DegC, true, 1, 1600, true, "Temperature change to trigger exception scan"), //Temperature change to trigger exception scan (index 2)
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 1, 200, true, "Samples per block average") //Samples per block average (index 3)
		};

		// Blocks 1 to 3 share one layout but are built as three separate arrays, so a later change
		// to one of them leaves the other two as they are.
		parm_rules2 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"), //Address (index 0)
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 1026, true, "Wire mode(2/3/4), Alarm enables(0/1/2)"), //Wire mode, Alarm enables (index 1)
			new ImacModuleType_Item(ImacData_Type.Rtd3_DegC, true, -1504, 6496, true, "High set alarm"), //High set alarm (index 2)
			new ImacModuleType_Item(ImacData_Type.Rtd3_DegC, true, -1504, 6496, true, "Low set alarm") //Low set alarm (index 3)
		};
		parm_rules3 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 1026, true, "Wire mode(2/3/4), Alarm enables(0/1/2)"),
			new ImacModuleType_Item(ImacData_Type.Rtd3_DegC, true, -1504, 6496, true, "High set alarm"),
			new ImacModuleType_Item(ImacData_Type.Rtd3_DegC, true, -1504, 6496, true, "Low set alarm")
		};
		parm_rules4 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 1026, true, "Wire mode(2/3/4), Alarm enables(0/1/2)"),
			new ImacModuleType_Item(ImacData_Type.Rtd3_DegC, true, -1504, 6496, true, "High set alarm"),
			new ImacModuleType_Item(ImacData_Type.Rtd3_DegC, true, -1504, 6496, true, "Low set alarm")
		};
		pr1 = new[] { parm_rules1 };
		pr2 = new[] { parm_rules2 };
		pr3 = new[] { parm_rules3 };
		pr4 = new[] { parm_rules4 };

		// The block is the outer index here. ModuleTypeItem_GetParmsRules(imtr, 2, s) returns
		// parm_rules3 for any s, because each RTD3 block holds only one sub-type list.
		pr = new[] { pr1, pr2, pr3, pr4 };
		module_types[10].parm_rules = pr;
		// The flags register uses the full 16-bit range and shows as four groups of four bits.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Flags")};
		module_types[10].reg_rules = reg_rule;

		// Type 11 - Temperature Input 1 (201)
		imt = new ImacModuleTypeRules(11, MOD_TYPE_GROUP.GENERAL, "RTD3", "Temperature Input 1", ModuleTxt_GetRollCallName(11), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[11] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[11].versions = versions;

		// This assigns the same array object as type 10, not a copy. Types 11, 12 and 13 each take
		// the previous slot's array, so all four types read type 10's blocks.
		module_types[11].parm_rules = module_types[10].parm_rules;

		// Only the register rule differs from type 10: this register is a signed temperature in
		// tenths, so -1504 shows as -150.4.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Rtd3_DegC, false, -1504, 6496, false, "Temperature Input 1")};
		module_types[11].reg_rules = reg_rule;

		// Type 12 - Temperature Input 2 (202)
		imt = new ImacModuleTypeRules(12, MOD_TYPE_GROUP.GENERAL, "RTD3", "Temperature Input 2", ModuleTxt_GetRollCallName(12), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[12] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[12].versions = versions;

		module_types[12].parm_rules = module_types[11].parm_rules;

		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Rtd3_DegC, false, -1504, 6496, false, "Temperature Input 2")};
		module_types[12].reg_rules = reg_rule;

		// Type 13 - Temperature Input 3 (203)
		imt = new ImacModuleTypeRules(13, MOD_TYPE_GROUP.GENERAL, "RTD3", "Temperature Input 3", ModuleTxt_GetRollCallName(13), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[13] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[13].versions = versions;

		module_types[13].parm_rules = module_types[12].parm_rules;

		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Rtd3_DegC, false, -1504, 6496, false, "Temperature Input 3")};
		module_types[13].reg_rules = reg_rule;

		// Type 14 - DI4L (Long)
		imt = new ImacModuleTypeRules(14, MOD_TYPE_GROUP.GENERAL, "DI4L (Long)", "Input", ModuleTxt_GetRollCallName(14), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{"0-Switch Input 1", "1-Switch Input 2", "2-Switch Input 3", "3-Switch Input 4"});
		// The last constructor argument is a four-name list for this type and type 15, while most
		// types pass a list with one empty string.
		module_types[14] = imt;

		// Only version 4, 0 carries an action here. Any other version matches no entry.
		versions = new[]
		{
			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[14].versions = versions;

		// The last item is an L1_Volts value limited to 80 to 240. It prints as a plain whole
		// number.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 15, true, "SWx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[14].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 15, false, "Input (SW4321)")};
		module_types[14].reg_rules = reg_rule;

		// Type 15 - DI4
		imt = new ImacModuleTypeRules(15, MOD_TYPE_GROUP.GENERAL, "DI4", "Input", ModuleTxt_GetRollCallName(15), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{"0-Switch Input 1", "1-Switch Input 2", "2-Switch Input 3", "3-Switch Input 4"});
		module_types[15] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[15].versions = versions;

		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 15, true, "SWx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[15].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 15, false, "Input (SW4321)")};
		module_types[15].reg_rules = reg_rule;

		// Type 16 - IIM
		imt = new ImacModuleTypeRules(16, MOD_TYPE_GROUP.GENERAL, "IIM", "Input", ModuleTxt_GetRollCallName(16), ImacSubType_ValueSource.ALWAYS_ZERO, 212000, new string[]{""});
		module_types[16] = imt;

		// Version 4, 0 carries two actions, RECOMMEND_UPGRADE and DISP_PARM4_HEX, and 4, 1 carries
		// one.
		versions = new[]
		{
			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.RECOMMEND_UPGRADE),
			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.DISP_PARM4_HEX),
			new ImacModuleType_Version(4, 1, ImacModule_Version_Action.DISP_PARM4_HEX),
		};
		module_types[16].versions = versions;

		// The output register address has both limits at 100, so 100 is the only value that passes
		// the range check.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 31, true, "SWx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, false, 100, 100, true, "Output register address"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[16].parm_rules = pr;
		// The register limit of 255 allows eight bits, even though the label names five switches.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 255, false, "Input (SW54321")};
		module_types[16].reg_rules = reg_rule;

		// Type 17 - PGM-A
		imt = new ImacModuleTypeRules(17, MOD_TYPE_GROUP.GENERAL, "PGM-A", "Data", ModuleTxt_GetRollCallName(17), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[17] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[17].versions = versions;

		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Unknown"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Unknown"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Unknown")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[17].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Data")};
		module_types[17].reg_rules = reg_rule;

		// Type 18 - MEOL
		imt = new ImacModuleTypeRules(18, MOD_TYPE_GROUP.GENERAL, "MEOL", "Status", ModuleTxt_GetRollCallName(18), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		// Like type 3, this is an end-of-line type whose non-address items are counters and a line
		// voltage.
		module_types[18] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[18].versions = versions;
		// The address is fixed at 96: both limits are 96, so any other typed value is rejected.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 96, 96, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Invalid symbols"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Checksum errors"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[18].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Status")};
		module_types[18].reg_rules = reg_rule;

		// Type 19 - TCD0
		imt = new ImacModuleTypeRules(19, MOD_TYPE_GROUP.GENERAL, "TCD0", "Data", ModuleTxt_GetRollCallName(19), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[19] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[19].versions = versions;

		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Unknown"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Unknown"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Unknown")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[19].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Data")};
		module_types[19].reg_rules = reg_rule;

		// Type 20 - SSW
		imt = new ImacModuleTypeRules(20, MOD_TYPE_GROUP.GENERAL, "SSW", "Flags", ModuleTxt_GetRollCallName(20), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[20] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[20].versions = versions;

		// Percent_x10 works in tenths, so the limits 0 and 1000 show as 0.0 and 100.0. The Factory
		// use word has the same item form as the editable ones and shows in hex.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"), //(index 0)
			new ImacModuleType_Item(ImacData_Type.Percent_x10, true, 0, 1000, true, "Sequence relay activation set point"), //Sequence relay activation set point (index 1)
			new ImacModuleType_Item(ImacData_Type.Percent_x10, true, 0, 1000, true, "Brake release set point"), //Brake release set point (index 2)
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use") //Factory use (index 3)
		};
		// The pulse-average items have both limits at 4, so 4 is the only value they accept. The
		// number of sensors may be 1 or 2.
		parm_rules2 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"), //(index 0)
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 1, 2, true, "Number of sensors"), //Number of sensors (index 1)
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 4, 4, true, "Sensor 1 (drive) pulse averages"), //Sensor 1 (drive) pulse averages (index 2)
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 4, 4, true, "Sensor 2 (idler) pulse averages") //Sensor 2 (idler) pulse averages (index 3)
		};

		// seconds_x10 also works in tenths: the limits 10 and 200 show as 1.0 and 20.0, and 30 to
		// 500 percent-tenths show as 3.0 to 50.0.
		parm_rules3 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"), //(index 0)
			new ImacModuleType_Item(ImacData_Type.Percent_x10, true, 30, 500, true, "Slip trip margin"), //Slip trip margin (index 1)
			new ImacModuleType_Item(ImacData_Type.seconds_x10, true, 10, 200, true, "Slip trip inhibit time"), //Slip trip inhibit time (index 2)
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use") //Factory use (index 3)
		};

		parm_rules4 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"), // (index 0)
			new ImacModuleType_Item(ImacData_Type.Percent_x10, true, 30, 500, true, "Under/over speed trip margin"), //Under/over speed trip margin (index 1)
			new ImacModuleType_Item(ImacData_Type.seconds_x10, true, 10, 200, true, "Under/over speed trip inhibit time"), //Under/over speed trip inhibit time (index 2)
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use") //Factory use (index 3)
		};

		// The mm type prints as a plain whole number, so the roller diameter is typed and shown
		// directly as 1 to 10000.
		parm_rules5 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"), //(index 0)
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 1, 4, true, "Number of targets"), //Number of targets (index 1)
			new ImacModuleType_Item(ImacData_Type.mm, true, 1, 10000, true, "Idle roller diameter"), //Idle roller diameter (index 2)
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use") //Factory use (index 3)
		};

		pr1  = new[] { parm_rules1 };
		pr2  = new[] { parm_rules2 };
		pr3  = new[] { parm_rules3 };
		pr4  = new[] { parm_rules4 };
		pr5  = new[] { parm_rules5 };

		// SSW has five blocks, each with a single sub-type list. Types 21 to 24 take this same
		// array through the chain below.
		pr = new[] { pr1, pr2, pr3, pr4, pr5 };
		module_types[20].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Flags")};
		module_types[20].reg_rules = reg_rule;

		// Type 21 - SSW (rev B)
		imt = new ImacModuleTypeRules(21, MOD_TYPE_GROUP.GENERAL, "SSW", "Control & Flags", ModuleTxt_GetRollCallName(21), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[21] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[21].versions = versions;

		// Shares type 20's array. The chain runs 20 to 21 to 22 to 23 to 24, so all five slots
		// hold one object.
		module_types[21].parm_rules = module_types[20].parm_rules;

		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 65535, false, "Control & Flags")};
		module_types[21].reg_rules = reg_rule;

		// Type 22 - SSW (rev B)
		imt = new ImacModuleTypeRules(22, MOD_TYPE_GROUP.GENERAL, "SSW", "% Slip", ModuleTxt_GetRollCallName(22), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[22] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[22].versions = versions;

		module_types[22].parm_rules = module_types[21].parm_rules;

		// A signed tenths register: -10000 and 10000 show as -1000.0 and 1000.0.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Percent_x10, false, -10000, 10000, false, "% Slip")};
		module_types[22].reg_rules = reg_rule;

		// Type 23 - SSW (rev B)
		imt = new ImacModuleTypeRules(23, MOD_TYPE_GROUP.GENERAL, "SSW", "% Speed", ModuleTxt_GetRollCallName(23), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[23] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[23].versions = versions;

		module_types[23].parm_rules = module_types[22].parm_rules;

		// Percent_x10 again, so this register shows 0.0 to 1000.0.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Percent_x10, false, 0, 10000, false, "% Speed")};
		module_types[23].reg_rules = reg_rule;

		// Type 24 - SSW (rev B)
		imt = new ImacModuleTypeRules(24, MOD_TYPE_GROUP.GENERAL, "SSW", "Linear speed", ModuleTxt_GetRollCallName(24), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[24] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[24].versions = versions;

		module_types[24].parm_rules = module_types[23].parm_rules;

		// mpers_x100 works in hundredths: 5000 shows as 50.00 and 1234 as 12.34.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.mpers_x100, false, 0, 5000, false, "Linear speed")};
		module_types[24].reg_rules = reg_rule;

		// Type 25 - PIM
		imt = new ImacModuleTypeRules(25, MOD_TYPE_GROUP.GM4, "PIM", "Input", ModuleTxt_GetRollCallName(25), ImacSubType_ValueSource.HW_VER, 1000000, new string[]{""});
		// Types 25 and 34 are the only slots in the GM4 group, and type 25 is the only one taking
		// its sub type from HW_VER. Types 61 to 63 use HW_FW_VER, and every other type uses
		// ALWAYS_ZERO.
		module_types[25] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[25].versions = versions;

		// PIM-SP setpoints are stored ×10. The limit 3600 is entered as 360.0, the 40 bar limit 400
		// as 40.0 and the 10 bar limit 100 as 10.0.
		parm_rules1 = new[]    // PIM-SP (360 bar)
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.PIM_SP_setpoint, true, 0, 3600, 10f, true, "Warn setpoint"),
			new ImacModuleType_Item(ImacData_Type.PIM_SP_setpoint, true, 0, 3600, 10f, true, "Trip setpoint"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		// All sixteen PIM lists belong to one block. Their order must match sub_type_name and the
		// reg_rules list below, because the same sub-type number indexes all three.
		parm_rules2 = new[]    // PIM-SP (40 bar)
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.PIM_SP_setpoint, true, 0, 400, 10f, true, "Warn setpoint"),
			new ImacModuleType_Item(ImacData_Type.PIM_SP_setpoint, true, 0, 400, 10f, true, "Trip setpoint"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules3 = new[]    // PIM-SP (10 bar)
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.PIM_SP_setpoint, true, 0, 100, 10f, true, "Warn setpoint"),
			new ImacModuleType_Item(ImacData_Type.PIM_SP_setpoint, true, 0, 100, 10f, true, "Trip setpoint"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules4 = new[]    // PIM-XX (Future)
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.PIM_SP_setpoint, true, 0, 100, 10f, true, "Warn setpoint"),
			new ImacModuleType_Item(ImacData_Type.PIM_SP_setpoint, true, 0, 100, 10f, true, "Trip setpoint"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		// From sub type 4 onward the two setpoint words have limits 0 and 0, so 0 is the only
		// value that can be typed into them.
		parm_rules5 = new[]    // PIM-DP (250 Pa)
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules6 = new[]    // PIM-DP (1.2 kPa)
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules7 = new[]    // PIM-DP (30 kPa)
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules8 = new[]    // PIM-DP (100 kPa)
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules9 = new[]    // PIM-DP (6 kPa)
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules10 = new[]    // Reserved
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules11 = new[]    // Reserved
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules12 = new[]    // Reserved
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules13 = new[]    // Reserved
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules14 = new[]    // Reserved
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules15 = new[]    // Reserved
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};
		parm_rules16 = new[]    // Reserved
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, true, "Future use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Future use")
		};

		// The sixteen sub-type lists go into block 0. ModuleTypeItem_GetParmsRules(imtr, 0, 2)
		// returns the PIM-SP (10 bar) list, and any sub type of 16 or more falls back to list 0.
		pr1 = new[] { parm_rules1, parm_rules2, parm_rules3, parm_rules4, parm_rules5, parm_rules6, parm_rules7, parm_rules8,
		              parm_rules9, parm_rules10, parm_rules11, parm_rules12, parm_rules13, parm_rules14, parm_rules15, parm_rules16 };

		pr = new[] { pr1 };
		module_types[25].parm_rules = pr;
		// Indexed by sub type like the lists above. fmt_A splits out flag bits and a 13-bit
		// magnitude, while fmt_B reads the whole word as signed. With a scale of 0.1,
		// String_FromInt shows no decimals and divides by 0.1, so 10000 shows as 100000. With a
		// scale of 1, 30000 shows as 30000.
		reg_rule = new[]
		{         new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_A, false, 0, 3600,  10f,  false, "TripBit, WarnBit, SignBit, Pressure"), //0-Pressure A (360 bar)
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_A, false, 0,  400,  10f,  false, "TripBit, WarnBit, SignBit, Pressure"), //1-Pressure B (40 bar)
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_A, false, 0,  100,  10f,  false, "TripBit, WarnBit, SignBit, Pressure"), //2-Pressure C (10 bar)
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_A, false, 0,  100,  10f,  false, "TripBit, WarnBit, SignBit, Pressure"), //3-Not used
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_B, false, 0, 2500,  10f,  false, "Pressure"), //4-Pressure (Pa)
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_B, false, 0, 12000, 10f,  false, "Pressure"), //5-Pressure (kPa)
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_B, false, 0, 30000, 1f,   false, "Pressure"), //6-Pressure (kPa)
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_B, false, 0, 10000, 0.1f, false, "Pressure"), //7-Pressure (kPa)
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_B, false, 0,  6000, 1f,   false, "Pressure"), //8-Pressure (kPa)
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_B, false, 0, 10000, 0.1f, false, "Pressure"), //9-Pressure
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_B, false, 0, 10000, 0.1f, false, "Pressure"), //10-Pressure
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_B, false, 0, 10000, 0.1f, false, "Pressure"), //11-Pressure
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_B, false, 0, 10000, 0.1f, false, "Pressure"), //12-Pressure
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_B, false, 0, 10000, 0.1f, false, "Pressure"), //13-Pressure
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_B, false, 0, 10000, 0.1f, false, "Pressure"), //14-Pressure
		          new ImacModuleType_Item(ImacData_Type.PIM_data_reg_fmt_B, false, 0, 10000, 0.1f, false, "Pressure") }; //15-Pressure
		module_types[25].reg_rules = reg_rule;

		// Sixteen names, so a sub-type number from 0 to 15 selects the same position in these
		// names, in the parameter lists and in the register rules.
		module_types[25].sub_type_name = new[]
		{ "PIM-SP (360 bar)",
		  "PIM-SP (40 bar)",
		  "PIM-SP (10 bar)",
		  "PIM-XX (Future)",
		  "PIM-DP (250 Pa)",
		  "PIM-DP (1.2 kPa)",
		  "PIM-DP (30 kPa)",
		  "PIM-DP (100 kPa)",
		  "PIM-DP (6 kPa)",
		  "PIM-XX (Future-9)",
		  "PIM-XX (Future-10)",
		  "PIM-XX (Future-11)",
		  "PIM-XX (Future-12)",
		  "PIM-XX (Future-13)",
		  "PIM-XX (Future-14)",
		  "PIM-XX (Future-15)"
		};

		// Type 26 - DO4-4
		imt = new ImacModuleTypeRules(26, MOD_TYPE_GROUP.GENERAL, "DO4-4", "Output", ModuleTxt_GetRollCallName(26), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[26] = imt;

		// Only version 0, 1 carries an action for this type.
		versions = new[]
		{
			new ImacModuleType_Version(0, 1, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[26].versions = versions;

		// The three W words each pack two byte-sized settings, per their labels. They are typed
		// and shown as four hex digits, so the high byte is the first two digits.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 255, true, "Address-OP1"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "(MSB)Address-OP2, (LSB)Address-OP3"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "(MSB)Address-OP4, (LSB)OPxxxx4321 invert"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "(MSB)Fault delay, (LSB)OPxxxx4321 fault state")
		};
		parm_rules2 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 255, true, "-"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "-"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "-"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "-")
		};
		pr1 = new[] { parm_rules1 };
		pr2 = new[] { parm_rules2 };
		// Builds two blocks, each with one list. Every item of the second block is labelled -.
		pr = new[] { pr1, pr2 };
		module_types[26].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Output")};
		module_types[26].reg_rules = reg_rule;

		// Type 27 - GAI3 (205)
		imt = new ImacModuleTypeRules(27, MOD_TYPE_GROUP.GENERAL, "GAI3", "Flags", ModuleTxt_GetRollCallName(27), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[27] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[27].versions = versions;

		// seconds_x4 works in quarters: the limits 4 and 65535 show as 1.00 and 16383.75, and
		// typing 2.5 gives 10.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"), // Address (index 0)
			new ImacModuleType_Item(ImacData_Type.seconds_x4, true, 4, 65535, true, "Sample period"), //Sample period (index 1)
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 32, 65520, true, "Analog change to trigger exception scan"), //Analog change to trigger exception scan (index 2)
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 1, 200, true, "Samples per block average") //Samples per block average (index 3)
		};

		// The alarm enables item allows only 0, 1 or 2, as the inline note lists. Blocks 1 to 3
		// are separate arrays with the same contents.
		parm_rules2 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"), //Address (index 0)
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 2, true, "Alarm enables(0/1/2)"), //Alarm enables (0 = OFF, 1 = High alarm, 2 = Low alarm) (index 1)
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 65535, true, "High set alarm"), //High set alarm (index 2)
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 65535, true, "Low set alarm") //Low set alarm (index 3)
		};
		parm_rules3 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 2, true, "Alarm enables(0/1/2)"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 65535, true, "High set alarm"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 65535, true, "Low set alarm")
		};
		parm_rules4 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 2, true, "Alarm enables(0/1/2)"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 65535, true, "High set alarm"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 65535, true, "Low set alarm")
		};
		pr1 = new[] { parm_rules1 };
		pr2 = new[] { parm_rules2 };
		pr3 = new[] { parm_rules3 };
		pr4 = new[] { parm_rules4 };
		// GAI3 has four blocks. Types 28 to 30 take this same array by reference through the chain
		// below.
		pr  = new[] { pr1, pr2, pr3, pr4 };
		module_types[27].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 1807, false, "Flags")};
		module_types[27].reg_rules = reg_rule;

		// Type 28 - Analog Input 1 (206)
		imt = new ImacModuleTypeRules(28, MOD_TYPE_GROUP.GENERAL, "GAI3", "Analog 1", ModuleTxt_GetRollCallName(28), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[28] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[28].versions = versions;

		// Shares type 27's blocks. Only the register rule changes, to a plain 0 to 65535 analog
		// value.
		module_types[28].parm_rules = module_types[27].parm_rules;

		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Analog 1")};
		module_types[28].reg_rules = reg_rule;

		// Type 29 - Analog Input 2 (207)
		imt = new ImacModuleTypeRules(29, MOD_TYPE_GROUP.GENERAL, "GAI3", "Analog 2", ModuleTxt_GetRollCallName(29), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[29] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[29].versions = versions;

		module_types[29].parm_rules = module_types[28].parm_rules;

		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Analog 2")};
		module_types[29].reg_rules = reg_rule;

		// Type 30 - Analog Input 3 (208)
		imt = new ImacModuleTypeRules(30, MOD_TYPE_GROUP.GENERAL, "GAI3", "Analog 3", ModuleTxt_GetRollCallName(30), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[30] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[30].versions = versions;

		module_types[30].parm_rules = module_types[29].parm_rules;

		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Analog 3")};
		module_types[30].reg_rules = reg_rule;

		// Type 31 - RKM (IRK)
		imt = new ImacModuleTypeRules(31, MOD_TYPE_GROUP.GENERAL, "RKM(IRK)", "Data", ModuleTxt_GetRollCallName(31), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[31] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[31].versions = versions;

		// Every non-address item and the register have limits of 0 and 0, so 0 is the only value
		// any of them accepts.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, false, "None"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, false, "None"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 0, false, "None")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[31].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 0, false, "None")};
		module_types[31].reg_rules = reg_rule;

		// Type 32 - LED4
		imt = new ImacModuleTypeRules(32, MOD_TYPE_GROUP.GENERAL, "LED4", "Output", ModuleTxt_GetRollCallName(32), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[32] = imt;

		// Three versions, 4, 0 to 4, 2, each carry RECOMMEND_UPGRADE.
		versions = new[]
		{
			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.RECOMMEND_UPGRADE),
			new ImacModuleType_Version(4, 1, ImacModule_Version_Action.RECOMMEND_UPGRADE),
			new ImacModuleType_Version(4, 2, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[32].versions = versions;

		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[32].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 15, false, "Output (LED4321)")};
		module_types[32].reg_rules = reg_rule;

		// Type 33 - EMM
		imt = new ImacModuleTypeRules(33, MOD_TYPE_GROUP.GENERAL, "EMM", "Data", ModuleTxt_GetRollCallName(33), ImacSubType_ValueSource.ALWAYS_ZERO, 380000, new string[]{""});
		module_types[33] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[33].versions = versions;

		// This is the same four-item layout as types 3, 51, 52 and 53, including the fixed address
		// 0.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 0, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Invalid symbols"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Checksum errors"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[33].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "None")};
		module_types[33].reg_rules = reg_rule;

		// Type 34 - Telltale
		imt = new ImacModuleTypeRules(34, MOD_TYPE_GROUP.GM4, "Telltale", "Data", ModuleTxt_GetRollCallName(34), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		// Type 34 is the second GM4-group slot. Apart from the group, its rules match the simple
		// types such as 0 and 17.
		module_types[34] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[34].versions = versions;

		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Unknown"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Unknown"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "Unknown")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[34].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Data")};
		module_types[34].reg_rules = reg_rule;

		// Type 35 - SIM-P
		imt = new ImacModuleTypeRules(35, MOD_TYPE_GROUP.GENERAL, "SIM-P", "Flags", ModuleTxt_GetRollCallName(35), ImacSubType_ValueSource.ALWAYS_ZERO, 488000, new string[]{""});
		module_types[35] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[35].versions = versions;

		// Sets up a Modbus read: a slave address from 1 to 255, a start register from 1 to 65535
		// and a register count from 1 to 16.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 1, 255, true, "Modbus slave address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 1, 65535, true, "Modbus register start address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 1, 16, true, "Modbus number of registers")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[35].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Flags")};
		module_types[35].reg_rules = reg_rule;

		// Type 36 - SIM-T
		imt = new ImacModuleTypeRules(36, MOD_TYPE_GROUP.GENERAL, "SIM-T", "Alarms", ModuleTxt_GetRollCallName(36), ImacSubType_ValueSource.ALWAYS_ZERO, 488000, new string[]{""});
		module_types[36] = imt;

		// Three versions, 1, 2 to 1, 4, carry RECOMMEND_UPGRADE. Any other version matches no
		// entry.
		versions = new[]
		{
			new ImacModuleType_Version(1, 2, ImacModule_Version_Action.RECOMMEND_UPGRADE),
			new ImacModuleType_Version(1, 3, ImacModule_Version_Action.RECOMMEND_UPGRADE),
			new ImacModuleType_Version(1, 4, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[36].versions = versions;

		// The Trolex slave address is limited to 1 to 31.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 1, 31, true, "Trolex Modbus slave address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[36].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Alarms")};
		module_types[36].reg_rules = reg_rule;

		// Type 37 - SIM-G
		imt = new ImacModuleTypeRules(37, MOD_TYPE_GROUP.GENERAL, "SIM-G", "Alarms", ModuleTxt_GetRollCallName(37), ImacSubType_ValueSource.ALWAYS_ZERO, 488000, new string[]{""});
		module_types[37] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[37].versions = versions;

		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 1, 31, true, "Gasguard Modbus slave address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[37].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Alarms")};
		module_types[37].reg_rules = reg_rule;

		// Type 38 - DI5
		imt = new ImacModuleTypeRules(38, MOD_TYPE_GROUP.GENERAL, "DI5", "Input", ModuleTxt_GetRollCallName(38), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[38] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[38].versions = versions;

		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 15, true, "SWx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[38].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 31, false, "Input (SW54321)")};
		module_types[38].reg_rules = reg_rule;

		// Type 39 - RO4
		imt = new ImacModuleTypeRules(39, MOD_TYPE_GROUP.GENERAL, "RO4", "Output", ModuleTxt_GetRollCallName(39), ImacSubType_ValueSource.ALWAYS_ZERO, 5000000, new string[]{""});
		module_types[39] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[39].versions = versions;

		// The last two words are W items limited to 65295. They show as four hex digits.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 15, true, "Rx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65295, true, "De-energize relay on loss of comms"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65295, true, "Energize relay on loss of comms")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[39].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 15, false, "Output (R4321)")};
		module_types[39].reg_rules = reg_rule;

		// Type 40 - DO4
		imt = new ImacModuleTypeRules(40, MOD_TYPE_GROUP.GENERAL, "DO4", "Output", ModuleTxt_GetRollCallName(40), ImacSubType_ValueSource.ALWAYS_ZERO, 5000000, new string[]{""});
		module_types[40] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[40].versions = versions;

		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 15, true, "Rx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65295, true, "De-energize relay on loss of comms"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65295, true, "Energize relay on loss of comms")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[40].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 15, false, "Output (R4321)")};
		module_types[40].reg_rules = reg_rule;

		// Type 41 - GCA (Flags + Input range)
		imt = new ImacModuleTypeRules(41, MOD_TYPE_GROUP.GENERAL, "GCA", "Flags & Input", ModuleTxt_GetRollCallName(41), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[41] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[41].versions = versions;

		// These locals exist only for type 41. They play the same role as pr1 to pr5.
		ImacModuleType_Item[][] sp_pr_0, sp_pr_1, sp_pr_2, sp_pr_3, sp_pr_4;

		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 15, true, "Inputx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		// The tally items are copies shown for reference and carry false in both flags. The set
		// points beside them share the same 0 to 127 range.
		parm_rules2 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 127, false, "15 minute tally (copy)"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 127, true, "Warning set point"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 127, true, "Alarm set point")
		};
		// The 8-hour limits rise to 4064. The 24-hour block that follows rises to 12192, and the
		// last block allows the full 16 bits.
		parm_rules3 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 4064, false, "8 hour tally (copy)"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 4064, true, "Warning set point"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 4064, true, "Alarm set point")
		};
		parm_rules4 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 12192, false, "24 hour tally (copy)"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 12192, true, "Warning set point"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 12192, true, "Alarm set point")
		};
		parm_rules5 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "15 minute tally (copy)"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 65535, true, "Warning set point"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 65535, true, "Alarm set point")
		};

		sp_pr_0 = new[] { parm_rules1 };
		sp_pr_1 = new[] { parm_rules2 };
		sp_pr_2 = new[] { parm_rules3 };
		sp_pr_3 = new[] { parm_rules4 };
		sp_pr_4 = new[] { parm_rules5 };
		// Builds five blocks with one list each. Types 42 to 45 reuse this array by reference.
		pr = new[] { sp_pr_0, sp_pr_1, sp_pr_2, sp_pr_3, sp_pr_4 };
		module_types[41].parm_rules = pr;

		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Flags & Input")};
		module_types[41].reg_rules = reg_rule;

		// Type 42 - GCA 15 min tally
		imt = new ImacModuleTypeRules(42, MOD_TYPE_GROUP.GENERAL, "GCA", "15 minute tally", ModuleTxt_GetRollCallName(42), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[42] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[42].versions = versions;

		module_types[42].parm_rules = module_types[41].parm_rules;

		// The 15-minute tally register uses the same 0 to 127 limit as the set points in block 1.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 127, false, "15 minute tally")};
		module_types[42].reg_rules = reg_rule;

		// Type 43 - GCA 8 hour tally
		imt = new ImacModuleTypeRules(43, MOD_TYPE_GROUP.GENERAL, "GCA", "8 hour tally", ModuleTxt_GetRollCallName(43), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[43] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[43].versions = versions;

		module_types[43].parm_rules = module_types[42].parm_rules;

		// This limit of 4064 matches block 2's set points. The 24-hour and raw-count registers
		// below match blocks 3 and 4 in the same way.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 4064, false, "8 hour tally")};
		module_types[43].reg_rules = reg_rule;

		// Type 44 - GCA 24 hour tally
		imt = new ImacModuleTypeRules(44, MOD_TYPE_GROUP.GENERAL, "GCA", "24 hour tally", ModuleTxt_GetRollCallName(44), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[44] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[44].versions = versions;

		module_types[44].parm_rules = module_types[43].parm_rules;

		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 12192, false, "24 hour tally")};
		module_types[44].reg_rules = reg_rule;

		// Type 45 - GCA raw count
		imt = new ImacModuleTypeRules(45, MOD_TYPE_GROUP.GENERAL, "GCA", "Raw count", ModuleTxt_GetRollCallName(45), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[45] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[45].versions = versions;

		module_types[45].parm_rules = module_types[44].parm_rules;

		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Raw count")};
		module_types[45].reg_rules = reg_rule;

		// Type 46 - DI8
		imt = new ImacModuleTypeRules(46, MOD_TYPE_GROUP.GENERAL, "DI8", "Input", ModuleTxt_GetRollCallName(46), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[46] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[46].versions = versions;

		// Both the invert item and the register allow eight bits, 0 to 255. This type has no
		// editable items: every item carries false in its first flag.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 255, true, "SWx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[46].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 255, false, "Input (SW87654321")};
		module_types[46].reg_rules = reg_rule;

		// Type 47 - RIS
		imt = new ImacModuleTypeRules(47, MOD_TYPE_GROUP.GENERAL, "RIS", "Input", ModuleTxt_GetRollCallName(47), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[47] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[47].versions = versions;

		// The LED output address has both limits at 100, so 100 is the only value that can be
		// typed.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 31, true, "SWx bits invert"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 100, 100, true, "LED output address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[47].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 255, false, "Input (SW54321")};
		module_types[47].reg_rules = reg_rule;

		// Type 48 - AIM
		imt = new ImacModuleTypeRules(48, MOD_TYPE_GROUP.GENERAL, "AIM", "Flags", ModuleTxt_GetRollCallName(48), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]
		{ "0-Analogue input <  Set point 1", "1-Analogue input >= Set point 2", "2-Analogue input >= Set point 3", "3-Set point 1 <= Analogue input < Set point 2", "4-Set point 2 <= Analogue input < Set point 3", "5-Power supply > Set point A (warn)", "6-Power supply < Set point B (trip)"});
		// The name list holds seven flag descriptions, numbered 0 to 6 in their text.
		module_types[48] = imt;

		// Two versions carry RECOMMEND_UPGRADE: 1, 3 and 4, 4.
		versions = new[]
		{
			new ImacModuleType_Version(1, 3, ImacModule_Version_Action.RECOMMEND_UPGRADE),
			new ImacModuleType_Version(4, 4, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[48].versions = versions;

		// uInt_x1000 works in thousandths: the limits 100 and 20000 show as 0.100 and 20.000, and
		// typing 12.345 gives 12345.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_x1000, true, 100, 20000, true, "Analog change to trigger exception scan"),
			new ImacModuleType_Item(ImacData_Type.uInt_x1000, false, 2000, 4000, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.uInt_x1000, false, 10000, 20000, true, "Factory use")
		};

		parm_rules2 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_x1000, true, 0, 20000, true, "Set point 1"),
			new ImacModuleType_Item(ImacData_Type.uInt_x1000, true, 0, 20000, true, "Set point 2"),
			new ImacModuleType_Item(ImacData_Type.uInt_x1000, true, 0, 20000, true, "Set point 3")
		};
		// V_x100 works in hundredths: 1000 and 2400 show as 10.00 and 24.00, and the alarm's lower
		// limit 800 shows as 8.00.
		parm_rules3 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.V_x100, true, 1000, 2400, true, "Set point A (warn)"),
			new ImacModuleType_Item(ImacData_Type.V_x100, true, 800, 2400, true, "Set point B (alarm)"),
			new ImacModuleType_Item(ImacData_Type.W, true, 100, 61940, true, "Input Hysteresis & Samples per block average (HSSS)")
		};

		pr1 = new[] { parm_rules1 };
		pr2 = new[] { parm_rules2 };
		pr3 = new[] { parm_rules3 };

		// AIM has three blocks. Types 49 and 50 share this array through the chain below.
		pr = new[] { pr1, pr2, pr3 };
		module_types[48].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 1023, false, "Flags")};
		module_types[48].reg_rules = reg_rule;

		// Type 49 - Analog input
		imt = new ImacModuleTypeRules(49, MOD_TYPE_GROUP.GENERAL, "AIM", "Analog Input", ModuleTxt_GetRollCallName(49), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[49] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[49].versions = versions;
		module_types[49].parm_rules = module_types[48].parm_rules;
		// The analog register uses the same thousandths scale as the set points, so a reading
		// shows in the same units they are typed in.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.uInt_x1000, false, 0, 20000, false, "Analog Input")};
		module_types[49].reg_rules = reg_rule;

		// Type 50 - Power supply
		imt = new ImacModuleTypeRules(50, MOD_TYPE_GROUP.GENERAL, "AIM", "Power supply", ModuleTxt_GetRollCallName(50), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[50] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[50].versions = versions;
		module_types[50].parm_rules = module_types[49].parm_rules;
		// The supply register is in hundredths of a volt: 2800 shows as 28.00.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.V_x100, false, 0, 2800, false, "Power supply")};
		module_types[50].reg_rules = reg_rule;

		// Type 51 - CRM
		imt = new ImacModuleTypeRules(51, MOD_TYPE_GROUP.GENERAL, "CRM", "Output", ModuleTxt_GetRollCallName(51), ImacSubType_ValueSource.ALWAYS_ZERO, 380000, new string[]{""});
		module_types[51] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.RECOMMEND_UPGRADE),
			new ImacModuleType_Version(4, 1, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[51].versions = versions;
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 0, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Invalid symbols"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Checksum errors"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[51].parm_rules = pr;
		// CRM, ARM and GRM share a parameter layout but differ in register limits: 1, 2 and 255.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 1, false, "Output")};
		module_types[51].reg_rules = reg_rule;

		// Type 52 - ARM
		imt = new ImacModuleTypeRules(52, MOD_TYPE_GROUP.GENERAL, "ARM", "Output", ModuleTxt_GetRollCallName(52), ImacSubType_ValueSource.ALWAYS_ZERO, 380000, new string[]{""});
		module_types[52] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.RECOMMEND_UPGRADE),
			new ImacModuleType_Version(4, 1, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[52].versions = versions;
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 0, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Invalid symbols"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Checksum errors"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[52].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 2, false, "Output")};
		module_types[52].reg_rules = reg_rule;

		// Type 53 - GRM
		imt = new ImacModuleTypeRules(53, MOD_TYPE_GROUP.GENERAL, "GRM", "Output", ModuleTxt_GetRollCallName(53), ImacSubType_ValueSource.ALWAYS_ZERO, 380000, new string[]{""});
		module_types[53] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[53].versions = versions;
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 0, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Invalid symbols"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Checksum errors"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[53].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 255, false, "Output")};
		module_types[53].reg_rules = reg_rule;

		// Type 54 - RTD1
		imt = new ImacModuleTypeRules(54, MOD_TYPE_GROUP.GENERAL, "RTD1", "Flags", ModuleTxt_GetRollCallName(54), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[54] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(4, 0, ImacModule_Version_Action.RECOMMEND_UPGRADE),
		};
		module_types[54].versions = versions;

		// RTD1 has two blocks. Types 54 and 55 share them.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.L1_Volts, false, 80, 240, false, "L1 Volts")
		};
		// Rtd1_DegC is printed and parsed as whole degrees with no scale, so set points run from
		// -19 to 299 as typed.
		parm_rules2 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Rtd1_DegC, true, -19, 299, true, "Low set point"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.Rtd1_DegC, true, -19, 299, true, "High set point")
		};

		pr1 = new[] { parm_rules1 };
		pr2 = new[] { parm_rules2 };

		pr = new[] { pr1, pr2 };
		module_types[54].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 63, false, "Flags")};
		module_types[54].reg_rules = reg_rule;

		// Type 55 - Temperature input (reg 283)
		imt = new ImacModuleTypeRules(55, MOD_TYPE_GROUP.GENERAL, "RTD1", "Temperature", ModuleTxt_GetRollCallName(55), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[55] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[55].versions = versions;
		// Shares type 54's blocks. The temperature register allows -20 to 300, one degree wider on
		// each side than the set points.
		module_types[55].parm_rules = module_types[54].parm_rules;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Rtd1_DegC, false, -20, 300, false, "Temperature")};
		module_types[55].reg_rules = reg_rule;

		// Type 56 - SIMG2
		imt = new ImacModuleTypeRules(56, MOD_TYPE_GROUP.GENERAL, "SIM-G2", "Controller 1 Flags", ModuleTxt_GetRollCallName(56), ImacSubType_ValueSource.ALWAYS_ZERO, 488000, new string[]{""});
		module_types[56] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[56].versions = versions;

		// Each Gasguard slave address item allows 0 to 31.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 31, true, "Gasguard 1 Modbus slave address"),
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 31, true, "Gasguard 2 Modbus slave address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use")
		};
		pr1 = new[] { parm_rules1 };
		pr  = new[] { pr1 };
		module_types[56].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Controller 1 Flags")};
		module_types[56].reg_rules = reg_rule;

		// Type 57 - FCP
		imt = new ImacModuleTypeRules(57, MOD_TYPE_GROUP.GENERAL, "FCP", "Digital Input", ModuleTxt_GetRollCallName(57), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[57] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[57].versions = versions;

		// V_x10 is tenths of a volt: 255 shows as 25.5. Both monitor items carry false in both
		// flags.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.Bin_b04by4, true, 0, 3, true, "SWx bits invert"),
			new ImacModuleType_Item(ImacData_Type.V_x10, false, 0, 255, false, "Supply DC Monitor"),
			new ImacModuleType_Item(ImacData_Type.V_x10, false, 0, 255, false, "Switched DC Monitor")
		};
		parm_rules2 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, true, 0, 65535, true, "OUTx bits invert"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use")
		};

		// mA_x10 is tenths of a milliamp: 220 shows as 22.0, and the output copy in the next block
		// starts at 40, which shows as 4.0.
		parm_rules3 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"),
			new ImacModuleType_Item(ImacData_Type.mA_x10, false, 0, 220, false, "Analog Input (copy)")
		};

		parm_rules4 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, true, 0, 255, true, "Address"), // Address (index 0)
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"), // (index 1)
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, true, "Factory use"), // (index 2)
			new ImacModuleType_Item(ImacData_Type.mA_x10, false, 40, 220, false, "Analog Output (copy)") // (index 3)
		};
		pr1 = new[] { parm_rules1 };
		pr2 = new[] { parm_rules2 };
		pr3 = new[] { parm_rules3 };
		pr4 = new[] { parm_rules4 };

		// FCP has four blocks. Types 58 to 60 share this array through the chain below.
		pr = new[] { pr1, pr2, pr3, pr4 };
		module_types[57].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 255, false, "Digital Input (SW321)")};
		module_types[57].reg_rules = reg_rule;

		// Type 58 - FCP : Digital Output
		imt = new ImacModuleTypeRules(58, MOD_TYPE_GROUP.GENERAL, "FCP", "Digital Output", ModuleTxt_GetRollCallName(58), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[58] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[58].versions = versions;

		module_types[58].parm_rules = module_types[57].parm_rules;

		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 31, false, "Digital Output (OUT54321)")};
		module_types[58].reg_rules = reg_rule;

		// Type 59 - FCP : Analog Input
		imt = new ImacModuleTypeRules(59, MOD_TYPE_GROUP.GENERAL, "FCP", "Analog Input", ModuleTxt_GetRollCallName(59), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[59] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[59].versions = versions;

		module_types[59].parm_rules = module_types[58].parm_rules;

		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.mA_x10, false, 0, 220, false, "Analog Input")};
		module_types[59].reg_rules = reg_rule;

		// Type 60 - FCP : Analog Output
		imt = new ImacModuleTypeRules(60, MOD_TYPE_GROUP.GENERAL, "FCP", "Analog Output", ModuleTxt_GetRollCallName(60), ImacSubType_ValueSource.ALWAYS_ZERO, 1000000, new string[]{""});
		module_types[60] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE),
		};
		module_types[60].versions = versions;

		module_types[60].parm_rules = module_types[59].parm_rules;

		// The analog output register allows 40 to 220, shown as 4.0 to 22.0 mA, matching the copy
		// item in block 3.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.mA_x10, false, 40, 220, false, "Analog Output")};
		module_types[60].reg_rules = reg_rule;

		// Type 61 - Gasguard2 (GG2) flags
		imt = new ImacModuleTypeRules(61, MOD_TYPE_GROUP.GENERAL, "GG2", "Flags", ModuleTxt_GetRollCallName(61), ImacSubType_ValueSource.HW_FW_VER, 1000000, new string[]{""});
		// Types 61 to 63 take their sub type from HW_FW_VER. The rule getters ignore the sub type
		// for these three types and always use index 0.
		module_types[61] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE)
		};
		module_types[61].versions = versions;

		// None of the three words after the address is editable: each has false in both flags and
		// shows in hex.
		parm_rules1 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, false, "-"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, false, "-"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, false, "-")
		};
		parm_rules2 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, false, "-"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, false, "-"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, false, "-")
		};
		parm_rules3 = new[]
		{
			new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 255, true, "Address"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, false, "-"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, false, "-"),
			new ImacModuleType_Item(ImacData_Type.W, false, 0, 65535, false, "-")
		};
		pr1 = new[] { parm_rules1 };
		pr2 = new[] { parm_rules2 };
		pr3 = new[] { parm_rules3 };

		// Builds three blocks of one list each. Types 62 and 63 take this same array.
		pr = new[] { pr1, pr2, pr3 };
		module_types[61].parm_rules = pr;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.Bin_b04by4, false, 0, 65535, false, "Flags")};
		module_types[61].reg_rules = reg_rule;

		// Type 62 - Analog Input (source depends on Type 61 setting)
		imt = new ImacModuleTypeRules(62, MOD_TYPE_GROUP.GENERAL, "GG2", "Analog Input", ModuleTxt_GetRollCallName(62), ImacSubType_ValueSource.HW_FW_VER, 1000000, new string[]{""});
		module_types[62] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE)
		};
		module_types[62].versions = versions;
		module_types[62].parm_rules = module_types[61].parm_rules;
		// The register shows as a plain 0 to 65535 number. Its scaled reading is worked out
		// elsewhere through the Gasguard2 sub-type rules.
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Analog Input")};
		module_types[62].reg_rules = reg_rule;

		// Type 63 - Power supply (source depends on Type 61 setting)
		imt = new ImacModuleTypeRules(63, MOD_TYPE_GROUP.GENERAL, "GG2", "Power Supply", ModuleTxt_GetRollCallName(63), ImacSubType_ValueSource.HW_FW_VER, 1000000, new string[]{""});
		module_types[63] = imt;

		versions = new[]
		{
			new ImacModuleType_Version(0, 0, ImacModule_Version_Action.NONE)
		};
		module_types[63].versions = versions;
		module_types[63].parm_rules = module_types[62].parm_rules;
		reg_rule = new[]
		{ new ImacModuleType_Item(ImacData_Type.uInt_5, false, 0, 65535, false, "Power supply")};
		module_types[63].reg_rules = reg_rule;
	}

	/// <summary>
	/// Fills one rule per Gasguard2 sub type, with index i holding the rule for sub type i. The
	/// arguments are the number, the name, the full-scale value that Int32_FromString reads back as
	/// percent_or_ppm_max, and a composite format string. With the format {0,0:F2}%, the value 1.5
	/// formats as 1.50%.
	/// </summary>
	void GG2_Sub_Type_Rules_Init()
	{
		gg2_sub_type_rules = new GG2_Sub_Type_Rule[25];

		// Entry 0 is the rule Gasguard2_Sub_Type_Rule_Get returns for any number of 25 or more.
		// Its format has no placeholder.
		gg2_sub_type_rules[0] = new GG2_Sub_Type_Rule(0, "MISSING", 0, "?");
		gg2_sub_type_rules[1] = new GG2_Sub_Type_Rule(1, "CH4 CAT 5%", 5, "{0,0:F2}%");
		gg2_sub_type_rules[2] = new GG2_Sub_Type_Rule(2, "CH4 IR 5%", 5, "{0,0:F2}%");
		gg2_sub_type_rules[3] = new GG2_Sub_Type_Rule(3, "CH4 IR 100%", 100, "{0,0:F1}%");
		gg2_sub_type_rules[4] = new GG2_Sub_Type_Rule(4, "CO2 IR 2%", 2, "{0,0:F2}%");
		gg2_sub_type_rules[5] = new GG2_Sub_Type_Rule(5, "CO2 IR 5%", 5, "{0,0:F2}%");
		// CO EC 50ppm here shows no decimals, while the G2 variant at index 13 shows one.
		gg2_sub_type_rules[6] = new GG2_Sub_Type_Rule(6, "CO EC 50ppm", 50, "{0,0:F0}ppm");
		gg2_sub_type_rules[7] = new GG2_Sub_Type_Rule(7, "CO EC 100ppm", 100, "{0,0:F0}ppm");
		gg2_sub_type_rules[8] = new GG2_Sub_Type_Rule(8, "O2 EC 25%", 25, "{0,0:F1}%");
		gg2_sub_type_rules[9] = new GG2_Sub_Type_Rule(9, "NO EC 100ppm", 100, "{0,0:F1}ppm");
		gg2_sub_type_rules[10] = new GG2_Sub_Type_Rule(10, "NO2 EC 10ppm", 10, "{0,0:F2}ppm");
		gg2_sub_type_rules[11] = new GG2_Sub_Type_Rule(11, "H2S EC 50ppm", 50, "{0,0:F1}ppm");
		gg2_sub_type_rules[12] = new GG2_Sub_Type_Rule(12, "H2S EC 100ppm", 100, "{0,0:F1}ppm");
		gg2_sub_type_rules[13] = new GG2_Sub_Type_Rule(13, "CO EC 50ppm G2", 50, "{0,0:F1}ppm");
		gg2_sub_type_rules[14] = new GG2_Sub_Type_Rule(14, "CO EC 100ppm G2", 100, "{0,0:F1}ppm");
		gg2_sub_type_rules[15] = new GG2_Sub_Type_Rule(15, "O2 EC 25% G2", 25, "{0,0:F1}%");
		gg2_sub_type_rules[16] = new GG2_Sub_Type_Rule(16, "H2S EC 100ppm G2", 100, "{0,0:F1}ppm");
		gg2_sub_type_rules[17] = new GG2_Sub_Type_Rule(17, "H2S EC 50ppm G2", 50, "{0,0:F1}ppm");
		// Entries 18 to 24 have a full-scale value of 0.
		gg2_sub_type_rules[18] = new GG2_Sub_Type_Rule(18, "18-Unknown", 0, "{0,0:F1}ppm");
		gg2_sub_type_rules[19] = new GG2_Sub_Type_Rule(19, "19-Unknown", 0, "{0,0:F1}ppm");
		gg2_sub_type_rules[20] = new GG2_Sub_Type_Rule(20, "20-Unknown", 0, "{0,0:F1}ppm");
		gg2_sub_type_rules[21] = new GG2_Sub_Type_Rule(21, "21-Unknown", 0, "{0,0:F1}ppm");
		gg2_sub_type_rules[22] = new GG2_Sub_Type_Rule(22, "22-Unknown", 0, "{0,0:F1}ppm");
		gg2_sub_type_rules[23] = new GG2_Sub_Type_Rule(23, "23-Unknown", 0, "{0,0:F1}ppm");
		gg2_sub_type_rules[24] = new GG2_Sub_Type_Rule(24, "24-Unknown", 0, "{0,0:F1}ppm");
	}

	/// <summary>
	/// The order of these steps matters. utils must exist before ModuleType_Init opens module.txt
	/// through it, and the offset must start at -1 so that the first read searches for the
	/// roll-call start.
	/// </summary>
	public ImacUtils()
	{
		utils = new Utils();
		module_txt_names_offset = -1;
		ModuleType_Init();
		GG2_Sub_Type_Rules_Init();
		// Starts the map as 1536 zeroed words, which covers indices 254 and 1025 read by the two
		// map getters until the first push replaces the array.
		modbus_map_raw = new ushort[1536];
	}

	/// <summary>
	/// Disposes the Utils helper through its IDisposable interface.
	/// </summary>
	void ReleaseUtils()
	{
		Utils u = utils;
		if (u != null)
		{
			((IDisposable)u).Dispose();
		}
		// GC.KeepAlive(this), here and in many methods below, keeps this instance reachable up to
		// that point. It changes no result.
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Releases managed parts only when is_disposing is true, that is, when Dispose was called.
	/// </summary>
	protected virtual void Dispose(bool is_disposing)
	{
		if (is_disposing)
		{
			ReleaseUtils();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		// SuppressFinalize tells the runtime that no finalizer needs to run for this instance once
		// it has been disposed.
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// The MarshalAs attribute on this and every bool method below returns the bool as one byte to
	/// native callers. This method reads module.txt from the folder path into module_txt_names, one
	/// entry per line. It returns false only when no reader can be made.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool ModuleTxt_Open(string path)
	{
		string aString;

		// A null reader is the only failure this method reports. Everything after it depends on
		// sr.
		StreamReader sr = utils.File_Text_CreateStreamReader(path, "module.txt");
		if (module_txt_names != null)
		{
			// The old names are dropped before the reader is checked. A failed open therefore
			// leaves the one-slot array set below, and every roll-call name becomes Unknown.
			module_txt_names = null;
		}
		// An empty file also ends with this single null slot, because the loop never runs.
		module_txt_names = new string[1];
		if (sr != null)
		{
			aString = sr.ReadLine();
			if (aString != null)
			{
				// record_num is the 1-based number of the line just read. Line n is stored at
				// index n - 1.
				int record_num = 1;
				do
				{
					// The offset test looks at the raw line, before the STRING trimming below
					// rewrites it.
					if (module_txt_names_offset == -1)
					{
						if (aString.StartsWith("STRING") && aString.Contains(";1"))
						{
							module_txt_names_offset = record_num - 2;
						}
					}
					// Grow the array; roll call items are zero based
					Array.Resize(ref module_txt_names, record_num);
					// A quoted STRING line keeps only the 15 characters after the eight characters
					// of STRING, a space and the quote, with trailing spaces trimmed. So STRING
					// "DI4            " ;1 is stored as DI4. Any other line is stored unchanged.
					if (aString.StartsWith("STRING \"") && aString.Contains("\" ;"))
					{
						aString  = aString.Substring(8, 15);
						aString = aString.TrimEnd(' ');
					}
					module_txt_names[record_num - 1] = aString;
					aString = sr.ReadLine();
					record_num++;
				} while (aString != null);
			}
			GC.KeepAlive(this);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Loads module.txt from an SLP Tool Chain folder beside the running executable. The folder
	/// path passed on ends in a separator.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool ModuleTxt_Open()
	{
		bool return_value;
		string dir, main_dir, temp;
		const string NAME_PROGRAM = @"SLP Tool Chain\";

		temp = Application.ExecutablePath;
		main_dir = @"\";
		// GetDirectoryName drops the file name and the trailing separator, so one separator is
		// added back before the folder name is joined.
		dir = Path.GetDirectoryName(temp) + main_dir;
		return_value = ModuleTxt_Open(dir + NAME_PROGRAM);
		GC.KeepAlive(this);
		return return_value;
	}

	/// <summary>
	/// The version of the module.txt in the folder path (which ends in a separator), read from the
	/// first line that holds the word VERSION, e.g. "; VERSION 1.05": the number after the word, with
	/// a "." decimal point. 0 when the file, that line or the number is missing, so any real version
	/// counts as newer than a missing file.
	/// </summary>
	public float ModuleTxt_Get_Version(string path)
	{
		float version = 0.0f;
		string line;

		StreamReader sr = utils.File_Text_CreateStreamReader(path, "module.txt");
		if (sr != null)
		{
			while ((line = sr.ReadLine()) != null)
			{
				// The match ignores case, so version also counts. Only the first line that holds
				// the word is used, even when the number on that line does not parse.
				int idx = line.IndexOf("VERSION", StringComparison.OrdinalIgnoreCase);
				if (idx != -1)
				{
					// The separators include = and :, so VERSION=1.05, Version: 1.05 and VERSION
					// 1.05 all give 1.05 as the first word.
					string[] words = line.Substring(idx + "VERSION".Length).Split(new[] { ' ', '\t', '=', ':' }, StringSplitOptions.RemoveEmptyEntries);
					// InvariantCulture keeps . as the decimal point whatever the machine's locale.
					// A comma form such as 1,05 does not parse, and the result is then 0.
					if (words.Length == 0 || !float.TryParse(words[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out version))
					{
						version = 0.0f;
					}
					break;
				}
			}
			sr.Dispose();
		}
		GC.KeepAlive(this);
		return version;
	}

	/// <summary>
	/// Finds a type's roll-call name by adding module_txt_names_offset to the module number. It
	/// returns Unknown for module 0 or below, for an index past the end and for a null slot. Found
	/// names come back with trailing spaces trimmed.
	/// </summary>
	public string ModuleTxt_GetRollCallName(int module_number)
	{
		string txt;
		string[] tmpSplitStrings;
		int offset_into_names;
		tmpSplitStrings = module_txt_names;
		// When no roll-call line was found, the offset stays -1, so module n reads index n - 1,
		// which is line n of the file as stored.
		offset_into_names = module_number + module_txt_names_offset;

		if (tmpSplitStrings.Length > offset_into_names && 0 < module_number && tmpSplitStrings[offset_into_names] != null)
		{
			txt = tmpSplitStrings[offset_into_names];
			txt = txt.TrimEnd(' ');
			GC.KeepAlive(this);
			return txt;
		}
		else
		{
			return "Unknown";
		}
	}

	/// <summary>
	/// Returns the rules object for a type code. Any code of 64 or more gets slot 0, Undefined #0,
	/// so callers always get an object for such codes.
	/// </summary>
	public ImacModuleTypeRules ModuleType_GetInfo(IMAC_MOD_TYPE module_type_code)
	{
		return (int)module_type_code < module_types.Length ? module_types[(int)module_type_code] : module_types[0];
	}

	/// <summary>
	/// Picks the four-item list for one parameter block and sub type. parm_block_num is used as
	/// given, but a sub type past the block's lists falls back to list 0. For example, PIM (type
	/// 25), block 0, sub type 4 gives the PIM-DP (250 Pa) list, while RTD3 (type 10), block 2, sub
	/// type 4 gives that block's only list.
	/// </summary>
	public ImacModuleType_Item[] ModuleTypeItem_GetParmsRules(ImacModuleTypeRules imtr, int parm_block_num, int sub_type_num)
	{
		switch (imtr.type_num)
		{
			case 61:	//Gasguard2
			case 62:	//
			case 63:	//
				sub_type_num = 0;// these types have only a single parm_rule list
				break;
			default:
				sub_type_num = imtr.parm_rules[parm_block_num].Length > sub_type_num ? sub_type_num : 0;// Array bounds check... some types have only a single parm_rule list
				break;
		}
		return imtr.parm_rules[parm_block_num][sub_type_num];
	}

	/// <summary>
	/// Uses the same fallback for the register. PIM sub type 7 gets the fmt_B rule with scale 0.1,
	/// while a type with one register rule returns that rule for any sub type.
	/// </summary>
	public ImacModuleType_Item ModuleTypeItem_GetRegRules(ImacModuleTypeRules imtr, int sub_type_num)
	{
		switch (imtr.type_num)
		{
			case 61:	//Gasguard2
			case 62:	//
			case 63:	//
				sub_type_num = 0;// these types have only a single reg_rule
				break;
			default:
				sub_type_num = imtr.reg_rules.Length > sub_type_num ? sub_type_num : 0;// Array bounds check... some types have only a single reg_rules list
				break;
		}
		return imtr.reg_rules[sub_type_num];
	}

	/// <summary>
	/// Builds a new dictionary of GM4 parameter rules, keyed by reference, on every call, so each
	/// caller gets its own objects. Dictionary.Add throws on a repeated key, so each reference can
	/// appear only once in this list.
	/// </summary>
	public Dictionary<GM4_PARM_REF, GM4_Parm_Rules> GM4_Parms_Rules_Create()
	{
		Dictionary<GM4_PARM_REF, GM4_Parm_Rules> retval;

		retval = new Dictionary<GM4_PARM_REF, GM4_Parm_Rules>();

		retval.Add(GM4_PARM_REF.PIM_XX_ADDR, new GM4_Parm_Rules(GM4_PARM_REF.PIM_XX_ADDR, 0, 0, 8, 7, 0, true, true, SIGNED.NO, ImacData_Type.uInt_3, new MinMax(0, 255)));
		retval.Add(GM4_PARM_REF.PIM_SP_WARN_SETPT, new GM4_Parm_Rules(GM4_PARM_REF.PIM_SP_WARN_SETPT, 0, 1, 16, 15, 0, true, true, SIGNED.YES, ImacData_Type.uInt_5, new MinMax(0, 3600))); // Warn set point
		retval.Add(GM4_PARM_REF.PIM_SP_TRIP_SETPT, new GM4_Parm_Rules(GM4_PARM_REF.PIM_SP_TRIP_SETPT, 0, 2, 16, 15, 0, true, true, SIGNED.YES, ImacData_Type.uInt_5, new MinMax(0, 3600))); // Trip set point
		retval.Add(GM4_PARM_REF.PIM_SP_FUTURE_4, new GM4_Parm_Rules(GM4_PARM_REF.PIM_SP_FUTURE_4, 0, 3, 16, 15, 0, false, false, SIGNED.NO, ImacData_Type.uInt_5, new MinMax(0, 65535))); // Future use

		retval.Add(GM4_PARM_REF.PIM_DP_FUTURE_2, new GM4_Parm_Rules(GM4_PARM_REF.PIM_DP_FUTURE_2, 0, 1, 16, 15, 0, false, false, SIGNED.NO, ImacData_Type.uInt_5, new MinMax(0, 65535))); // Future use
		retval.Add(GM4_PARM_REF.PIM_DP_FUTURE_3, new GM4_Parm_Rules(GM4_PARM_REF.PIM_DP_FUTURE_3, 0, 2, 16, 15, 0, false, false, SIGNED.NO, ImacData_Type.uInt_5, new MinMax(0, 65535))); // Future use
		retval.Add(GM4_PARM_REF.PIM_DP_FUTURE_4, new GM4_Parm_Rules(GM4_PARM_REF.PIM_DP_FUTURE_4, 0, 3, 16, 15, 0, false, false, SIGNED.NO, ImacData_Type.uInt_5, new MinMax(0, 65535))); // Future use

		// MOD_SUB_TYPE allows 0 to 15, the sixteen PIM sub-type names in type 25.
		retval.Add(GM4_PARM_REF.MOD_SUB_TYPE, new GM4_Parm_Rules(GM4_PARM_REF.MOD_SUB_TYPE, 9, 0, 8, 7, 0,true, true, SIGNED.NO, ImacData_Type.uInt_3, new MinMax(0,15)));
		// Uses the same numbers as MOD_SUB_TYPE. Its Subtype_str type makes String_FromInt show
		// the sub-type name instead of the number when the type's rules are passed as the object.
		retval.Add(GM4_PARM_REF.MOD_SUB_TYPE_STR, new GM4_Parm_Rules(GM4_PARM_REF.MOD_SUB_TYPE_STR, 9, 0, 8, 7, 0, false, false, SIGNED.NO, ImacData_Type.Subtype_str, null));
		// This is the only entry here whose range, 1898 to 2198, does not start at 0 or span a
		// full word.
		retval.Add(GM4_PARM_REF.RG_SETPOINT, new GM4_Parm_Rules(GM4_PARM_REF.RG_SETPOINT, 9, 3, 16, 15, 0, true, true, SIGNED.NO, ImacData_Type.uInt_5, new MinMax(1898, 2198)));

		// In each block the entries with 32, 31, 0 sit at word indices 0 and 2, two words apart.
		// This matches Parm_Unpack, which joins parms[i] and parms[i + 1] for a 32-bit field.
		retval.Add(GM4_PARM_REF.S1_ZERO_OFFSET, new GM4_Parm_Rules(GM4_PARM_REF.S1_ZERO_OFFSET, 10, 0, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));
		retval.Add(GM4_PARM_REF.S1_GRADIENT, new GM4_Parm_Rules(GM4_PARM_REF.S1_GRADIENT, 10, 2, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));

		retval.Add(GM4_PARM_REF.S2_ZERO_OFFSET, new GM4_Parm_Rules(GM4_PARM_REF.S2_ZERO_OFFSET, 11, 0, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));
		retval.Add(GM4_PARM_REF.S2_GRADIENT, new GM4_Parm_Rules(GM4_PARM_REF.S2_GRADIENT, 11, 2, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));

		retval.Add(GM4_PARM_REF.S3_ZERO_OFFSET, new GM4_Parm_Rules(GM4_PARM_REF.S3_ZERO_OFFSET, 12, 0, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));
		retval.Add(GM4_PARM_REF.S3_GRADIENT, new GM4_Parm_Rules(GM4_PARM_REF.S3_GRADIENT, 12, 2, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));

		retval.Add(GM4_PARM_REF.S4_ZERO_OFFSET, new GM4_Parm_Rules(GM4_PARM_REF.S4_ZERO_OFFSET, 13, 0, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt,new MinMax(-2147483648, 2147483647)));
		retval.Add(GM4_PARM_REF.S4_GRADIENT, new GM4_Parm_Rules(GM4_PARM_REF.S4_GRADIENT, 13, 2, 32, 31, 0,  true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));

		retval.Add(GM4_PARM_REF.S5_ZERO_OFFSET, new GM4_Parm_Rules(GM4_PARM_REF.S5_ZERO_OFFSET, 14, 0, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt,new MinMax(-2147483648, 2147483647)));
		retval.Add(GM4_PARM_REF.S5_GRADIENT, new GM4_Parm_Rules(GM4_PARM_REF.S5_GRADIENT, 14, 2, 32, 31, 0,  true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));

		// Each intercept has a block of its own, at word 0 of blocks 15 to 19.
		retval.Add(GM4_PARM_REF.S1_INTERCEPT, new GM4_Parm_Rules(GM4_PARM_REF.S1_INTERCEPT, 15, 0, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));
		retval.Add(GM4_PARM_REF.S2_INTERCEPT, new GM4_Parm_Rules(GM4_PARM_REF.S2_INTERCEPT, 16, 0, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));
		retval.Add(GM4_PARM_REF.S3_INTERCEPT, new GM4_Parm_Rules(GM4_PARM_REF.S3_INTERCEPT, 17, 0, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));
		retval.Add(GM4_PARM_REF.S4_INTERCEPT, new GM4_Parm_Rules(GM4_PARM_REF.S4_INTERCEPT, 18, 0, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));
		retval.Add(GM4_PARM_REF.S5_INTERCEPT, new GM4_Parm_Rules(GM4_PARM_REF.S5_INTERCEPT, 19, 0, 32, 31, 0, true, true, SIGNED.YES, ImacData_Type.sInt, new MinMax(-2147483648, 2147483647)));

		retval.Add(GM4_PARM_REF.FAC_PASSWORD, new GM4_Parm_Rules(GM4_PARM_REF.FAC_PASSWORD, 20, 0, 16, 15, 0,  true, true, SIGNED.NO, ImacData_Type.W, new MinMax(0, 65535)));

		// These entries pass null instead of a MinMax and carry false in both flags, unlike the
		// calibration entries above them.
		retval.Add(GM4_PARM_REF.S1_ADC_VAL_A, new GM4_Parm_Rules(GM4_PARM_REF.S1_ADC_VAL_A, 21, 0, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));
		retval.Add(GM4_PARM_REF.S1_ADC_VAL_B, new GM4_Parm_Rules(GM4_PARM_REF.S1_ADC_VAL_B, 21, 2, 32, 31, 0,			false, false, SIGNED.YES, ImacData_Type.sInt, null));

		retval.Add(GM4_PARM_REF.S2_ADC_VAL_A, new GM4_Parm_Rules(GM4_PARM_REF.S2_ADC_VAL_A, 22, 0, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));
		retval.Add(GM4_PARM_REF.S2_ADC_VAL_B, new GM4_Parm_Rules(GM4_PARM_REF.S2_ADC_VAL_B, 22, 2, 32, 31, 0,			false, false, SIGNED.YES, ImacData_Type.sInt, null));

		retval.Add(GM4_PARM_REF.S3_ADC_VAL_A, new GM4_Parm_Rules(GM4_PARM_REF.S3_ADC_VAL_A, 23, 0, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));
		retval.Add(GM4_PARM_REF.S3_ADC_VAL_B, new GM4_Parm_Rules(GM4_PARM_REF.S3_ADC_VAL_B, 23, 2, 32, 31, 0,			false, false, SIGNED.YES, ImacData_Type.sInt, null));

		retval.Add(GM4_PARM_REF.S4_ADC_VAL_A, new GM4_Parm_Rules(GM4_PARM_REF.S4_ADC_VAL_A, 24, 0, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));
		retval.Add(GM4_PARM_REF.S4_ADC_VAL_B, new GM4_Parm_Rules(GM4_PARM_REF.S4_ADC_VAL_B, 24, 2, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));

		retval.Add(GM4_PARM_REF.S5_ADC_VAL_A, new GM4_Parm_Rules(GM4_PARM_REF.S5_ADC_VAL_A, 25, 0, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));
		retval.Add(GM4_PARM_REF.S5_ADC_VAL_B, new GM4_Parm_Rules(GM4_PARM_REF.S5_ADC_VAL_B, 25, 2, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));
		//
		retval.Add(GM4_PARM_REF.S1_ADC_VAL_C, new GM4_Parm_Rules(GM4_PARM_REF.S1_ADC_VAL_C, 26, 0, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));
		retval.Add(GM4_PARM_REF.S1_CAL_RESULT, new GM4_Parm_Rules(GM4_PARM_REF.S1_CAL_RESULT, 26, 2, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));
		//
		retval.Add(GM4_PARM_REF.S2_ADC_VAL_C, new GM4_Parm_Rules(GM4_PARM_REF.S2_ADC_VAL_C, 27, 0, 32, 31, 0, false, false, SIGNED.YES, ImacData_Type.sInt, null));
		retval.Add(GM4_PARM_REF.S2_CAL_RESULT, new GM4_Parm_Rules(GM4_PARM_REF.S2_CAL_RESULT, 27, 2, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));
		//
		retval.Add(GM4_PARM_REF.S3_ADC_VAL_C, new GM4_Parm_Rules(GM4_PARM_REF.S3_ADC_VAL_C, 28, 0, 32, 31, 0, false, false, SIGNED.YES, ImacData_Type.sInt, null));
		retval.Add(GM4_PARM_REF.S3_CAL_RESULT, new GM4_Parm_Rules(GM4_PARM_REF.S3_CAL_RESULT, 28, 2, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));
		//
		retval.Add(GM4_PARM_REF.S4_ADC_VAL_C, new GM4_Parm_Rules(GM4_PARM_REF.S4_ADC_VAL_C, 29, 0, 32, 31, 0, false, false, SIGNED.YES, ImacData_Type.sInt, null));
		retval.Add(GM4_PARM_REF.S4_CAL_RESULT, new GM4_Parm_Rules(GM4_PARM_REF.S4_CAL_RESULT, 29, 2, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));
		//
		retval.Add(GM4_PARM_REF.S5_ADC_VAL_C, new GM4_Parm_Rules(GM4_PARM_REF.S5_ADC_VAL_C, 30, 0, 32, 31, 0, false, false, SIGNED.YES, ImacData_Type.sInt, null));
		retval.Add(GM4_PARM_REF.S5_CAL_RESULT, new GM4_Parm_Rules(GM4_PARM_REF.S5_CAL_RESULT, 30, 2, 32, 31, 0,    false, false, SIGNED.YES, ImacData_Type.sInt, null));
		//
		retval.Add(GM4_PARM_REF.HARD_FAULT_FLAGS, new GM4_Parm_Rules(GM4_PARM_REF.HARD_FAULT_FLAGS, 31, 0, 16, 15, 0,  true,  false, SIGNED.NO, ImacData_Type.Bin_b04by4, new MinMax(0, 65535)));
		retval.Add(GM4_PARM_REF.SOFT_FAULT_FLAGS, new GM4_Parm_Rules(GM4_PARM_REF.SOFT_FAULT_FLAGS, 31, 1, 16, 15, 0,  true,  false, SIGNED.NO, ImacData_Type.Bin_b04by4, new MinMax(0, 65535)));
		retval.Add(GM4_PARM_REF.RG_MEASURE, new GM4_Parm_Rules(GM4_PARM_REF.RG_MEASURE, 31, 2, 16, 15, 0, false,false,SIGNED.NO, ImacData_Type.uInt_5, null));
		// This entry and LINE_VOLTAGE share block 31, word 3 and differ only in the trailing
		// numbers 15, 8 and 7, 0. The temperature is signed; the voltage is not.
		retval.Add(GM4_PARM_REF.MSP430_TEMPERATURE, new GM4_Parm_Rules(GM4_PARM_REF.MSP430_TEMPERATURE, 31, 3, 8, 15, 8, false, false, SIGNED.YES, ImacData_Type.sInt, null));
		retval.Add(GM4_PARM_REF.LINE_VOLTAGE, new GM4_Parm_Rules(GM4_PARM_REF.LINE_VOLTAGE, 31, 3, 8, 7, 0, false, false, SIGNED.NO, ImacData_Type.L1_Volts, null));
		//
		retval.Add(GM4_PARM_REF.MOD_SUB_TYPE_COPY, new GM4_Parm_Rules(GM4_PARM_REF.MOD_SUB_TYPE_COPY, 32, 0, 8, 7, 0, false, false, SIGNED.NO, ImacData_Type.uInt_3, null));
		// ENG_CODE_VER takes a whole word, while word 3 of the same block is split between the
		// core and custom versions, in the same way as the pair above.
		retval.Add(GM4_PARM_REF.ENG_CODE_VER, new GM4_Parm_Rules(GM4_PARM_REF.ENG_CODE_VER, 32, 1, 16, 15, 0, false, false, SIGNED.NO, ImacData_Type.uInt_5, null));
		retval.Add(GM4_PARM_REF.BL_CODE_VER, new GM4_Parm_Rules(GM4_PARM_REF.BL_CODE_VER, 32, 2, 8, 7, 0, false, false, SIGNED.NO, ImacData_Type.uInt_3, null));
		retval.Add(GM4_PARM_REF.CORE_CODE_VER, new GM4_Parm_Rules(GM4_PARM_REF.CORE_CODE_VER, 32, 3, 8, 15, 8, false, false, SIGNED.NO, ImacData_Type.uInt_3, null));
		retval.Add(GM4_PARM_REF.CUSTOM_CODE_VER, new GM4_Parm_Rules(GM4_PARM_REF.CUSTOM_CODE_VER, 32, 3, 8, 7, 0, false, false, SIGNED.NO, ImacData_Type.uInt_3, null));
		//
		retval.Add(GM4_PARM_REF.FT_PASSWORD, new GM4_Parm_Rules(GM4_PARM_REF.FT_PASSWORD, 34, 0, 16, 15, 0,  true, true, SIGNED.NO, ImacData_Type.W, new MinMax(0, 65535)));
		// FT_COMMAND and FT_STATUS share block 34, word 1 through the trailing numbers 15, 8 and
		// 7, 0. ui_1 shows each of them as two hex digits.
		retval.Add(GM4_PARM_REF.FT_COMMAND, new GM4_Parm_Rules(GM4_PARM_REF.FT_COMMAND, 34, 1, 8, 15, 8,  true, true, SIGNED.NO, ImacData_Type.ui_1,		new MinMax(0,255)));
		retval.Add(GM4_PARM_REF.FT_STATUS, new GM4_Parm_Rules(GM4_PARM_REF.FT_STATUS, 34, 1, 8, 7, 0,  true, false, SIGNED.NO, ImacData_Type.ui_1,		new MinMax(0,255)));
		retval.Add(GM4_PARM_REF.FT_PARM_A, new GM4_Parm_Rules(GM4_PARM_REF.FT_PARM_A, 34, 2, 16, 15,0,  true,  true, SIGNED.NO, ImacData_Type.uInt_5, new MinMax(0, 65535)));
		GC.KeepAlive(this);
		return retval;
	}

	/// <summary>
	/// Tests a mask against a module's status word, which sits 256 entries after its running word:
	/// address 5 reads index 261. The result is true when any bit of the mask is set there. The map
	/// must reach that index.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool Module_IsStatusBitsSet(ushort[] imac_modbus_map, byte module_address, ushort bits)
	{
		return (imac_modbus_map[module_address + 256] & bits) != 0;
	}

	/// <summary>
	/// Returns true as soon as any listed address other than 0 has bit value 2 set in its status
	/// word. A null or short map, an empty list, or a list holding only 0 gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool Module_IsClashed(ushort[] imac_modbus_map, byte[] module_addresses)
	{
		foreach (byte module_address in module_addresses)
		{
			if (imac_modbus_map != null && imac_modbus_map.Length > module_address + 256 && module_address != 0 && (imac_modbus_map[module_address + 256] & 2/*Clash*/) != 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The running word of an address is the entry at the address itself. A null or short map gives
	/// 0, so 0 does not tell a missing map from a zero register.
	/// </summary>
	public ushort Module_GetRunningRegister(ushort[] imac_modbus_map, byte module_address)
	{
		if (imac_modbus_map != null && imac_modbus_map.Length > module_address)
		{
			return imac_modbus_map[module_address];
		}
		return 0;
	}

	public ushort Module_GetStatusRegister(ushort[] imac_modbus_map, byte module_address)
	{
		if (imac_modbus_map != null)
		{
			// A byte address is at most 255, so the status words span indices 256 to 511. A map of
			// 512 words covers every address.
			int run_status_offset = module_address + 256;
			if (imac_modbus_map.Length > run_status_offset)
			{
				return imac_modbus_map[run_status_offset];
			}
		}
		return 0;
	}

	public GG2_Sub_Type_Rule Gasguard2_Sub_Type_Rule_Get(int sub_type_idx)
	{
		GG2_Sub_Type_Rule[] x = gg2_sub_type_rules;
		// Any number of 25 or more gets entry 0, MISSING.
		sub_type_idx = sub_type_idx < x.Length ? sub_type_idx : 0;// array bounds check
		return x[sub_type_idx];
	}

	/// <summary>
	/// Lists the names in table order, so position i is sub type i: index 3 is CH4 IR 100%. This
	/// lets a list index be used directly as the sub-type number.
	/// </summary>
	public String[] Gasguard2_Sub_Type_Rules_NameList_Get()
	{
		int i;
		GG2_Sub_Type_Rule[] sstr;

		sstr = gg2_sub_type_rules;
		string[] smp_sub_type_name_list = new string[sstr.Length];
		for (i = 0; i < sstr.Length; i++)
		{
			smp_sub_type_name_list[i] = sstr[i].name;
		}
		return smp_sub_type_name_list;
	}

	/// <summary>
	/// Types 61 to 63 are the three Gasguard2 slots in module_types, the same numbers the two rule
	/// getters treat specially.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool Module_IsGasguard2(int type_num)
	{
		switch (type_num)
		{
			case 61:
			case 62:
			case 63:
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Chooses the scale for the sub type from the rule's array. A null or too short array gives
	/// 1.0, so SingleScale values then show as whole numbers. The rule's object goes through
	/// unchanged, for Enum_str and Subtype_str.
	/// </summary>
	public string String_FromInt(long value, Module_Value_Rules mvr, int sub_type_num)// to be used with modbus regs
	{
		float[] scale_factor;
		float tempf;

		tempf = 1.0f;
		scale_factor = mvr.scale_factor;
		if (scale_factor != null)
		{
			if (scale_factor.Length > sub_type_num)
			{
				tempf = scale_factor[sub_type_num];
			}
		}
		return String_FromInt(value, mvr.imacdata_type, tempf, mvr.@object);
	}

	/// <summary>
	/// Uses the item's own scale and no object, so an Enum_str or Subtype_str item shows its raw
	/// number through this overload.
	/// </summary>
	public string String_FromInt(long value, ImacModuleType_Item imt_item)
	{
		return String_FromInt(value, imt_item.imacdata_type, imt_item.scale_factor, null);
	}

	public string String_FromInt(long value, ImacData_Type imacdata_type, object @object) // to be used with modbus regs with no scale factor
	{
		return String_FromInt(value, imacdata_type, 1.0f, @object);
	}

	public string String_FromInt(long value, ImacData_Type imacdata_type)// to be used with modbus regs with no scale factor
	{
		return String_FromInt(value, imacdata_type, 1.0f, null);
	}

	/// <summary>
	/// The text a register value is shown and typed as: the inverse of Int32_FromString for every
	/// type it accepts, plus the read-only types (Subtype_str and the PIM data registers). Types with
	/// no rule of their own show the plain number.
	/// </summary>
	public string String_FromInt(long value, ImacData_Type imacdata_type, float scale_factor, object @object)
	{
		string str;
		string bits;
		int decimals;
		DataGridViewComboBoxColumn dgvccb;
		ImacModuleTypeRules imtr;

		// A scale of 10 shows one decimal, 100 two; 1 and below show whole numbers.
		if (scale_factor == 0.0f)
		{
			// A zero scale counts as 1, so the scaled cases never divide by zero.
			scale_factor = 1.0f;
		}
		// Between powers of ten the count of decimals rounds up: a scale of 20 gives two decimals,
		// and a scale of 0.1 gives none.
		decimals = scale_factor > 1.0f ? (int)Math.Ceiling(Math.Log10(scale_factor)) : 0;

		switch (imacdata_type)
		{
			case ImacData_Type.Enum_str:
				// The column item at index value; a value with no item shows as the number.
				dgvccb = @object as DataGridViewComboBoxColumn;
				// A negative value, or one at or past the item count, shows as the number.
				if (dgvccb != null && value >= 0 && value < dgvccb.Items.Count)
				{
					str = dgvccb.Items[(int)value].ToString();
				}
				else
				{
					str = value.ToString();
				}
				break;
			case ImacData_Type.ui_1:
				// Hexadecimal, as typed: 100 shows as 64.
				str = (value & 0xFF).ToString("X2");
				break;
			case ImacData_Type.W:
				// 51966 shows as CAFE.
				str = (value & 0xFFFF).ToString("X4");
				break;
			// Shows the value as three hex digits behind a dollar sign, so 500 shows as $1F4;
			// wider values take more digits. String_To_String reads this form back.
			case ImacData_Type.uInt_16:
				str = "$" + value.ToString("X3");
				break;
			case ImacData_Type.Bin_b04by4:
				// Four groups of four bits, most significant first: 5 shows as "0000 0000 0000 0101".
				bits = Convert.ToString((int)(value & 0xFFFF), 2).PadLeft(16, '0');
				str = bits.Substring(0, 4) + " " + bits.Substring(4, 4) + " " + bits.Substring(8, 4) + " " + bits.Substring(12, 4);
				break;
			// Shows two groups of eight bits: 5 shows as 00000000 00000101.
			case ImacData_Type.Bin_b08by2:
				bits = Convert.ToString((int)(value & 0xFFFF), 2).PadLeft(16, '0');
				str = bits.Substring(0, 8) + " " + bits.Substring(8, 8);
				break;
			// These types print as plain unscaled decimals, so an Rtd1_DegC of -19 shows as -19
			// and a volts value of 120 as 120.
			case ImacData_Type.uInt_3:
			case ImacData_Type.uInt_5:
			case ImacData_Type.uInt:
			case ImacData_Type.sInt_5:
			case ImacData_Type.sInt:
			case ImacData_Type.L1_Volts:
			case ImacData_Type.mm:
			case ImacData_Type.seconds:
			case ImacData_Type.Rtd1_DegC:
				str = value.ToString();
				break;
			// Shows thousandths with three decimals: 12345 shows as 12.345.
			case ImacData_Type.uInt_x1000:
				str = (value / 1000.0).ToString("F3");
				break;
			// Integer division by 32 drops the remainder. 100 shows as 3, and Int32_FromString
			// turns 3 back into 96, not 100.
			case ImacData_Type.uInt_x0d4_Set:
				str = (value / 32).ToString();
				break;
			// Quarters with two decimals: 10 shows as 2.50.
			case ImacData_Type.seconds_x4:
				str = (value / 4.0).ToString("F2");
				break;
			// Tenths with one decimal: 253 shows as 25.3, and an Rtd3_DegC of -1504 shows as
			// -150.4.
			case ImacData_Type.Percent_x10:
			case ImacData_Type.seconds_x10:
			case ImacData_Type.V_x10:
			case ImacData_Type.mA_x10:
			case ImacData_Type.Rtd3_DegC:
				str = (value / 10.0).ToString("F1");
				break;
			case ImacData_Type.SingleScale:
			case ImacData_Type.PIM_SP_setpoint:
				// 3600 with a scale of 10 shows as 360.0.
				str = (value / scale_factor).ToString("F" + decimals);
				break;
			// Hundredths: 1000 shows as 10.00.
			case ImacData_Type.V_x100:
			case ImacData_Type.mpers_x100:
				str = (value / 100.0).ToString("F2");
				break;
			// 20000 is 100 percent, so 10000 shows as 50.00.
			case ImacData_Type.Percent_x20:
				str = (value * 100.0 / 20000.0).ToString("F2");
				break;
			case ImacData_Type.SINT:
				// 8388608 (0x800000) shows as 1.0000000.
				str = (value / 8388608.0).ToString("F7");
				break;
			case ImacData_Type.PIM_data_reg_fmt_A:
				// Bit 15 trip, bit 14 warn, bit 13 sign, bits 12..0 the pressure magnitude.
				str = (((value & 0x2000) != 0 ? -1 : 1) * (value & 0x1FFF) / scale_factor).ToString("F" + decimals);
				// Worked example: 25810 is 0x64D2, with bits 14 and 13 set and a magnitude of
				// 1234, so with scale 10 it shows as -123.4 WARN. When both flags are set, WARN is
				// written before TRIP.
				if ((value & 0x4000) != 0)
				{
					str += " WARN";
				}
				if ((value & 0x8000) != 0)
				{
					str += " TRIP";
				}
				break;
			// The (short) cast makes 0xFFF6 into -10, which shows as -1.0 with scale 10.
			case ImacData_Type.PIM_data_reg_fmt_B:
				// The whole word is a signed pressure.
				str = ((short)(value & 0xFFFF) / scale_factor).ToString("F" + decimals);
				break;
			case ImacData_Type.Subtype_str:
				// The name needs the module type's rules as @object; without them the number shows.
				imtr = @object as ImacModuleTypeRules;
				str = imtr != null ? ImacModuleTypeRules.SubTypeName_Get(imtr, (IMAC_SUB_TYPE)value) : value.ToString();
				break;
			default:
				str = value.ToString();
				break;
		}
		GC.KeepAlive(this);
		return str;
	}

	/// <summary>
	/// Re-writes text typed as one type as the text of another, e.g. the address "$1F4" (uInt_16)
	/// as "500" (uInt_5). Text that does not parse as from_type comes back unchanged.
	/// </summary>
	public unsafe string String_To_String(string str, ImacData_Type from_type, ImacData_Type to_type)
	{
		int value = 0;
		bool parsed;

		// Null text converts to an empty string.
		if (str == null)
		{
			return "";
		}
		// uInt_16 has no case in Int32_FromString, so its $-prefixed hex text is parsed here
		// directly. Both $1F4 and 1F4 read as 500.
		if (from_type == ImacData_Type.uInt_16)
		{
			parsed = Utils.StringTo_Int32(str.Trim().TrimStart('$'), 16, ref value);
		}
		else
		{
			// The full int range is allowed, so no value is rejected as out of range between the
			// two forms.
			parsed = Int32_FromString(str, from_type, &value, int.MinValue, int.MaxValue);
		}
		// The output goes through the scale-free String_FromInt, so a scaled type such as
		// PIM_SP_setpoint comes out as the raw number.
		return parsed ? String_FromInt(value, to_type) : str;
	}

	/// <summary>
	/// Turns text typed for a data type into its raw register integer. The value is written to
	/// *result only when it lies within min..max inclusive; otherwise *result stays 0 and false is
	/// returned. Scaled types multiply the parsed float and round with Convert.ToInt32, which
	/// rounds to the nearest integer and sends exact halves to the even one.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool Int32_FromString(string str, ImacData_Type imacdata_type, float scale_factor, object @object, int* result, int min, int max)
	{
		bool return_value = true;
		int the_int;
		float the_float;
		DataGridViewComboBoxColumn dgvccb;
		GG2_Sub_Type_Rule sstr;

		the_int = 0;
		the_float = 0.0f;
		*result = 0; //Default

		if (str == null)
		{
			GC.KeepAlive(this);
			return false;
		}

		switch (imacdata_type)
		{
			// Needs the DataGridViewComboBoxColumn as @object. The result is the text's position
			// among the column items, and max is replaced by the last index. Text that is not in
			// the list gives -1, which fails whenever min is 0 or more.
			case ImacData_Type.Enum_str:
				dgvccb = (DataGridViewComboBoxColumn)@object;
				the_int = dgvccb.Items.IndexOf(str);// allows str to be found in the column items for non-int type parameters
				max = dgvccb.Items.Count - 1;
				break;
			case ImacData_Type.ui_1:
			case ImacData_Type.W:
				// The comparison with return_value, which is still true, stops the method when the
				// parse fails. The text is read as hex, as String_FromInt shows it, so FFFF reads
				// as 65535.
				if (return_value != Utils.StringTo_Int32(str, 16, ref the_int))
				{
					return false;
				}
				break;
			// The text is read as base 2, the digits String_FromInt shows in groups.
			case ImacData_Type.Bin_b04by4:
			case ImacData_Type.Bin_b08by2:
				if (return_value != Utils.StringTo_Int32(str, 2, ref the_int))
				{
					return false;
				}
				break;
			// Plain decimal text, the same unscaled form String_FromInt prints for these types.
			case ImacData_Type.uInt_3:
			case ImacData_Type.uInt_5:
			case ImacData_Type.sInt:
			case ImacData_Type.L1_Volts:
			case ImacData_Type.mm:
			case ImacData_Type.seconds:
			case ImacData_Type.Rtd1_DegC:
				if (return_value != Utils.StringTo_Int32(str, 10, ref the_int))
				{
					return false;
				}
				break;
			// Typing 12.345 gives 12345.
			case ImacData_Type.uInt_x1000:
				if (return_value != Utils.StringTo_Float(str, ref the_float))
				{
					return false;
				}
				the_float *= 1000.0f;
				the_int = Convert.ToInt32(the_float);
				break;
			// Typing a whole number multiplies it by 32: 3 gives 96.
			case ImacData_Type.uInt_x0d4_Set:
				if (return_value != Utils.StringTo_Int32(str, 10, ref the_int))
				{
					return false;
				}
				the_int *= 32;
				break;
			// Typing 2.5 gives 10.
			case ImacData_Type.seconds_x4:
				if (return_value != Utils.StringTo_Float(str, ref the_float))
				{
					return false;
				}
				the_float *= 4.0f;
				the_int = Convert.ToInt32(the_float);
				break;
			// Typing 25.3 gives 253, and -150.4 as Rtd3_DegC gives -1504.
			case ImacData_Type.Percent_x10:
			case ImacData_Type.seconds_x10:
			case ImacData_Type.V_x10:
			case ImacData_Type.mA_x10:
			case ImacData_Type.Rtd3_DegC:
				if (return_value != Utils.StringTo_Float(str, ref the_float))
				{
					return false;
				}
				the_float *= 10;
				the_int = Convert.ToInt32(the_float);
				break;
			// With scale 10, typing 360.0 gives 3600, the upper limit of PIM-SP (360 bar).
			case ImacData_Type.SingleScale:
			case ImacData_Type.PIM_SP_setpoint:
				if (return_value != Utils.StringTo_Float(str, ref the_float))
				{
					return false;
				}
				the_float *= scale_factor;
				the_int = Convert.ToInt32(the_float);
				break;
			// Typing 10.00 gives 1000.
			case ImacData_Type.V_x100:
			case ImacData_Type.mpers_x100:
				if (return_value != Utils.StringTo_Float(str, ref the_float))
				{
					return false;
				}
				the_float *= 100;
				the_int = Convert.ToInt32(the_float);
				break;
			// Converts the percent back to the 0..20000 scale: typing 50 gives 10000.
			case ImacData_Type.Percent_x20:
				if (return_value != Utils.StringTo_Float(str, ref the_float))
				{
					return false;
				}
				the_float /= 100.0f;
				the_float *= 20000.0f;
				the_int = Convert.ToInt32(the_float);
				break;
			// @object must be the GG2_Sub_Type_Rule. Its full-scale value goes with the typed
			// reading to utils, which returns the register value.
			case ImacData_Type.Gasguard2_Sub_Type_Rule:
				sstr = (GG2_Sub_Type_Rule)@object;
				if (return_value != Utils.StringTo_Float(str, ref the_float))
				{
					return false;
				}
				the_int = utils.PercentOrPpm_To_Analog4to20(the_float, sstr.percent_or_ppm_max);
				break;
			// Typing 1.0 gives 8388608.
			case ImacData_Type.SINT:
				if (return_value != Utils.StringTo_Float(str, ref the_float))
				{
					return false;
				}
				the_float *= 8388608;
				the_int = Convert.ToInt32(the_float);
				break;
			// The display-only types, such as uInt_16, Subtype_str, Enum display and the PIM data
			// formats, land here and return false.
			default:
				// Source of data to write not supported
				return false;
		}
		// The range check runs after conversion, in raw units: PIM-SP (360 bar) accepts 0 to 3600,
		// which is typed as 0 to 360.0.
		if (the_int >= min && the_int <= max)
		{
			*result = the_int;
			return true;
		}
		GC.KeepAlive(this);
		return false;
	}

	/// <summary>
	/// Takes min, max and scale for the sub type from the rule's arrays. A missing scale means 1.0.
	/// A missing range leaves both bounds at 0, so only text that converts to 0 passes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool Int32_FromString(string str, Module_Value_Rules mvr, int sub_type_num, int* result)
	{
		float[] scale_factor;
		MinMax[] minmax;
		MinMax mm;
		float tempf;
		int temp_max, temp_min;

		temp_min = 0;
		temp_max = 0;
		tempf = 1.0f;
		minmax = mvr.minmax;
		if (minmax != null)
		{
			if (minmax.Length > sub_type_num)
			{
				mm = minmax[sub_type_num];
				temp_min = mm.min;
				temp_max = mm.max;
			}
		}
		scale_factor = mvr.scale_factor;
		if (scale_factor != null)
		{
			if (scale_factor.Length > sub_type_num)
			{
				tempf = scale_factor[sub_type_num];
			}
		}
		// No object is passed, so only the types that need no object convert through this
		// overload.
		return Int32_FromString(str, mvr.imacdata_type, tempf, null, result, temp_min, temp_max);
	}

	/// <summary>
	/// Uses the item's own limits and scale. A PIM-SP warn setpoint typed as 40.5 becomes 405 and
	/// fails the 40 bar list's limit of 400, while 40.0 gives 400 and passes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool Int32_FromString(string str, ImacModuleType_Item imt_item, int* result)
	{
		return Int32_FromString(str, imt_item.imacdata_type, imt_item.scale_factor, null, result, imt_item.min, imt_item.max);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool Int32_FromString(string str, ImacData_Type imacdata_type, object @object, int* result, int min, int max)// to be used with modbus regs with no scale factor
	{
		return Int32_FromString(str, imacdata_type, 1.0f, @object, result, min, max);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool Int32_FromString(string str, ImacData_Type imacdata_type, int* result, int min, int max)// to be used with modbus regs with no scale factor
	{
		return Int32_FromString(str, imacdata_type, 1.0f, null, result, min, max);
	}

	/// <summary>
	/// Rebuilds slp_pdct_dic from a PDCT text file. Each line is split on spaces: field 3 is the
	/// record kind, fields 4 and 5 are hex numbers for the address and the bit, and field 6 is a
	/// name. A WRD line opens a word, WBT lines at that address name its bits, and any other line
	/// closes the open word. It returns false and keeps the old dictionary only when the file
	/// cannot be read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool SLP_PDCT_File_Load(string pdct_file)
	{
		// -1 marks that no WRD line has been seen yet.
		const int ADDRESS_NOT_SET = -1;
		int base_address = ADDRESS_NOT_SET;
		string[]            accum_bit_names = null;
		bool                bit_names_were_assigned = false;
		string              baseword_name = "";

		ArrayList pdct_lines = Utils_File.File_Text_ReadAll(pdct_file);
		if (null != pdct_lines)
		{
			IDisposable old_dic = slp_pdct_dic as IDisposable;
			if (null != old_dic)
			{
				old_dic.Dispose();
			}
			// The new dictionary replaces the old one before any line is parsed. A line that fails
			// to parse throws out of the method and leaves the dictionary partly filled.
			slp_pdct_dic = new Dictionary<int, SLP_PDCT_Item>();
			foreach (string pdct_line in pdct_lines)
			{
				string[] param = pdct_line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// Fields 4 and 5 are converted before the kind is checked, so every line needs at
				// least seven fields, with hex in fields 4 and 5.
				int new_address = Convert.ToInt32(param[4], 16);
				string temp_str = param[6];
				int temp_int = Convert.ToInt32(param[5], 16);

				if (param[3] == "WBT")
				{
					// A WBT line whose address differs from the open word is ignored.
					if (base_address == new_address)
					{
						// Bit 15 goes to index 0 and bit 0 to index 15, so the names run most
						// significant first, in the same order as the Bin_b04by4 display.
						int index = Math.Abs(temp_int - 15);
						accum_bit_names[index] = temp_str;
						bit_names_were_assigned = true;
					}
				}
				else
				{
					// Closes the open word: it is stored under its address unless that address is
					// already present, so the first WRD for an address wins. The assigned flag is
					// reset so the next word starts clean.
					if (baseword_name != "")
					{
						if (!slp_pdct_dic.ContainsKey(base_address))                        // Do not write duplicate keys to the dictionary
						{
							slp_pdct_dic.Add(base_address, new SLP_PDCT_Item(baseword_name, accum_bit_names, 
																			 bit_names_were_assigned));
						}
						baseword_name = "";
						bit_names_were_assigned = false;
					}
					if ("WRD" == param[3])
					{
						base_address = new_address;
						baseword_name = temp_str;
						// Each word starts with a new 16-slot array of - so that bits without a
						// WBT line show -, and no two words share an array.
						accum_bit_names = new[]	
						{ "-", "-", "-", "-", "-", "-", "-", "-", "-", "-", "-", "-", "-", "-", "-", "-",};
					}
				}
			}

			// The last word has no following line to close it, so it is stored here under the same
			// rule against duplicates.
			if ("" != baseword_name)
			{
				if (!slp_pdct_dic.ContainsKey(base_address))                                        // Do not write duplicate keys to the dictionary
				{
					slp_pdct_dic.Add(base_address, new SLP_PDCT_Item(baseword_name, accum_bit_names, 
																	 bit_names_were_assigned));
				}
			}
			// True means only that the file was read. It may still have held no WRD lines, which
			// SLP_PDCT_Dictionary_Exists reports.
			return true;
		}
		else
		{
			GC.KeepAlive(this);
			return false;
		}
	}

	/// <summary>
	/// Returns an empty string when no dictionary is loaded or when the address has no entry.
	/// </summary>
	public string SLP_PDCT_Dictionary_Get_RegisterName(int address)
	{
		string register_name = "";
		SLP_PDCT_Item pdct_item = null;
		if (null != slp_pdct_dic)
		{
			slp_pdct_dic.TryGetValue(address, out pdct_item);
			if (pdct_item != null)
			{
				register_name = pdct_item.reg_name;
				GC.KeepAlive(this);
				return register_name;
			}
		}
		return register_name;
	}

	/// <summary>
	/// Gives bit names only for words that had at least one WBT line. It returns null for words
	/// without one, for unknown addresses and when nothing is loaded.
	/// </summary>
	public string[] SLP_PDCT_Dictionary_Get_BitNameList(int address)
	{
		SLP_PDCT_Item item   = null;
		if (null != slp_pdct_dic)
		{
			slp_pdct_dic.TryGetValue(address, out item);
			if (item != null)
			{
				const bool NAMES_WERE_ASSIGNED = true;
				if (NAMES_WERE_ASSIGNED == item.bit_names_were_assigned)
				{
					GC.KeepAlive(this);
					return item.bit_name_list;
				}
				else
				{
					return null;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// True only after a load that stored at least one word.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool SLP_PDCT_Dictionary_Exists()
	{
		if (null != slp_pdct_dic && 0 != slp_pdct_dic.Count)
		{
			GC.KeepAlive(this);
			return true;
		}
		else
			return false;
	}

	public void ModbusMap_RawPushCopy(ushort[] _modbus_map_raw)
	{
		// The clear runs on the private array held before the swap.
		Array.Clear(modbus_map_raw, 0, modbus_map_raw.Length);
		// This keeps a copy of the caller's array. Later writes by the caller do not show up in
		// the getters below, and a null or shorter array makes them throw.
		modbus_map_raw = _modbus_map_raw == null ? null : (ushort[])_modbus_map_raw.Clone();
	}

	public int ModbusMap_Get_RotarySwitch()
	{
		// Takes the low four bits of word 1025, so the result is 0 to 15: 0x0123 gives 3.
		return modbus_map_raw[1025] & 0x0F;
	}

	/// <summary>
	/// Returns word 254 as stored, 0 to 65535.
	/// </summary>
	public int ModbusMap_Get_Rtgms_MasterBusNumber()
	{
		return modbus_map_raw[254];
	}

	/// <summary>
	/// Appends three entries without clearing the box, so calling it on a box that is already
	/// filled repeats them.
	/// </summary>
	public void SystemType_PopulateCombobox(ComboBox combobox)
	{
		combobox.Items.Add("General iMAC");
		combobox.Items.Add("Real Time Gas (GG2) Master");
		combobox.Items.Add("Real Time Gas (GG2) Slave");
		GC.KeepAlive(this);
	}

	/// <summary>
	/// GENERAL and any value not listed give an empty string. Master and slave get a short
	/// bracketed tag.
	/// </summary>
	public string SystemType_GetString(ImacSystemType ist)
	{
		switch (ist)
		{
			case ImacSystemType.GENERAL:
				return "";
			case ImacSystemType.RTGMS_MASTER:
				return "RTGMS[M]";
			case ImacSystemType.RTGMS_SLAVE:
				return "RTGMS[S]";
			default:
				return "";
		}
	}

	/// <summary>
	/// Reads bits msb_idx..lsb_idx of the parameter words as one field. Up to 16 bits come from
	/// parms[parm_idx]. Wider fields join the first word's low bits with the second word's upper
	/// bits, and a 32-bit field then swaps halves so that parms[parm_idx] is the low half.
	/// SIGNED.YES copies the field's top bit into every bit above it.
	/// </summary>
	public static int Parm_Unpack(int[] parms, int parm_idx, int msb_idx, int lsb_idx, SIGNED is_signed)
	{
		uint sum;
		int  bitrange;

		sum = 0;
		// msb 7 and lsb 0 give 8 bits; msb 31 and lsb 0 give 32.
		bitrange = msb_idx - lsb_idx + 1;
		if (bitrange <= 16)
		{
			sum = Utils.Int16_BitRange_Unpack((ushort)parms[parm_idx], msb_idx, lsb_idx);
		}
		else	// spans across lsb of index 0 and msb of index 1
		{
			// Before any swap, bits (msb_idx - 16)..0 of the first word sit above bits 15..lsb_idx
			// of the second word.
			sum = (((uint)Utils.Int16_BitRange_Unpack((ushort)parms[parm_idx], msb_idx - 16, 0)) << (16 - lsb_idx));
			sum += Utils.Int16_BitRange_Unpack((ushort)parms[parm_idx + 1], 15, lsb_idx);
			if (bitrange == 32)
			{
				// Worked example: the words 0x00AA and 0xBB00 join as 0x00AABB00, and the swap
				// gives 0xBB0000AA. The multiply's overflow is dropped by uint arithmetic.
				sum = (sum >> 16) + (sum * 0x00010000u);// Swap halves
			}
		}
		if (is_signed == SIGNED.NO)
		{
			return (int)sum;
		}
		// When the field's top bit is set, all bits above the field are set. 0xFFFF over 16 bits
		// becomes -1. For 32 bits the mask works out to 0 and the cast alone carries the sign, so
		// 0xBB0000AA becomes -1157627734.
		return ((1 << (bitrange - 1)) & (int)sum) != 0
				? ~(int)((1L << bitrange) - 1) | (int)sum
				: (int)sum;
	}

	/// <summary>
	/// The inverse of Parm_Unpack: returns a copy of parms with value written into bits
	/// msb_idx..lsb_idx and every other bit kept. A field of 16 bits or less goes into
	/// parms[parm_idx]. A 32-bit field puts its low half in parms[parm_idx] and its high half in
	/// parms[parm_idx + 1]; other fields wider than 16 bits are split the way Parm_Unpack joins them.
	/// Bits of value above the field are dropped, so -1 fills the field with ones. A null parms is
	/// taken as four zero words.
	/// </summary>
	public static int[] Parm_Pack(int value, int[] parms, int parm_idx, int msb_idx, int lsb_idx)
	{
		int[] result;
		int   bitrange;
		uint  field;
		int   low_bits;

		// Works on a clone, so the caller's array is never changed.
		result = (parms == null) ? new int[4] : (int[])parms.Clone();
		bitrange = msb_idx - lsb_idx + 1;
		// Keeps only bitrange bits of value: for 8 bits, 0x1FF becomes 0xFF. For 32 bits the whole
		// value is kept.
		field = (bitrange >= 32) ? (uint)value : (uint)value & ((1u << bitrange) - 1);

		// Writes the low bits of f into bits msb..lsb of a 16-bit word.
		int Word_Insert(int word, uint f, int msb, int lsb)
		{
			// Worked example: word 0xFFFF, f 0xAA and bits 7..0 give mask 0x00FF and result
			// 0xFFAA. The final & 0xFFFF also clears any bits above 15 that were in word.
			uint mask = ((1u << (msb - lsb + 1)) - 1) << lsb;
			return (int)((((uint)word & ~mask) | ((f << lsb) & mask)) & 0xFFFF);
		}

		if (bitrange <= 16)
		{
			result[parm_idx] = Word_Insert(result[parm_idx], field, msb_idx, lsb_idx);
		}
		else if (bitrange == 32)
		{
			// Worked example: -1157627734 over bits 31..0 with parm_idx 2 writes 0xAA to parms[2]
			// and 0xBB00 to parms[3], the same words Debug_Unit_Tests reads back through
			// Parm_Unpack.
			result[parm_idx] = (int)(field & 0xFFFF);
			result[parm_idx + 1] = (int)(field >> 16);
		}
		else
		{
			// Bits 15..lsb_idx of the second word hold the low end of the field, bits
			// (msb_idx - 16)..0 of the first word the rest.
			low_bits = 16 - lsb_idx;
			// Worked example: a 24-bit field at bits 23..0 gives low_bits 16, so 0x123456 puts
			// 0x3456 in the second word and 0x12 in bits 7..0 of the first.
			result[parm_idx + 1] = Word_Insert(result[parm_idx + 1], field & ((1u << low_bits) - 1), 15, lsb_idx);
			result[parm_idx] = Word_Insert(result[parm_idx], field >> low_bits, msb_idx - 16, 0);
		}
		return result;
	}

	/// <summary>
	/// Checks Parm_Unpack on fixed words and returns false at the first wrong result. It returns
	/// true only when all three checks pass.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool Debug_Unit_Tests()
	{
		int parm;
		int[] parms = null;
		bool test_success;
		int[] satellite_parms = null;

		test_success = false;
		parm = 0;
		// Sets words 0xFFFF, 0xFFEF, 0xAA and 0xBB00 at indices 0 to 3. Only indices 0, 2 and 3
		// are read.
		satellite_parms = new int[] { 0xFFFF, 0xFFEF, 0xAA, 0xBB00 };
		parms = satellite_parms;
		parm = Parm_Unpack(parms, 2, 7, 0, SIGNED.NO);
		if (parm != 0xAA)
		{
			return false; // 8 bits, unsigned, not shifted.
		}
		else
		{
			// All sixteen bits of 0xFFFF are set, so the signed read of that word must give -1.
			parm = Parm_Unpack(parms, 0, 15, 0, SIGNED.YES);
			if (parm != -1)
			{
				return false; // 16 bits, sign extended.
			}
			else
			{
				parm = Parm_Unpack(parms, 2, 31, 0, SIGNED.YES);
				// 0xAA as the low half and 0xBB00 as the high half give 0xBB0000AA, which read as
				// a signed int is -1157627734.
				if (parm != -1157627734)// 32 bits, halves swapped, signed.
				{
					return false;
				}
				else
				{
					test_success = true;
				}
			}
		}
		return test_success;
	}
}
