/*
 * Builds a fixed, in-memory table of nine ship rows and hands out one lazily created shared
 * instance of it. The private constructor fills Rows with string data in the same order as the
 * rowIds enumeration and rowNames, and both GetRow overloads depend on that order by turning an
 * enum value into a list index. Callers reach the table only through Instance. A name lookup goes
 * through Enum.Parse first and then takes the same index path; it logs and returns null when the
 * name does not resolve.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GoogleFu
{
	/// <summary>
	/// Sealed with a private constructor, so the table returned by Instance is the only one ever
	/// built.
	/// </summary>
	public sealed class ShipInfoTable
	{
		
		
		#region Static data
		/// <summary>
		/// Holder class: the runtime runs its static initializer on first access to instance, so
		/// the table is built the first time Instance is read, and type initialization is
		/// thread-safe.
		/// </summary>
		private class NestedShipInfoTable
		{
			/// <summary>
			/// An explicit static constructor keeps the type from being marked beforefieldinit, so
			/// the runtime cannot initialize instance earlier than its first use.
			/// </summary>
			static NestedShipInfoTable(){}
			
			internal static readonly ShipInfoTable instance = new ShipInfoTable();
		}
		#endregion

		/// <summary>
		/// Each member's integer value is its position in Rows: Cyclone is 0, Iowa is 5, Type209 is
		/// 8. Adding, removing or reordering a member needs the same change in rowNames and in the
		/// constructor's Rows.Add calls.
		/// </summary>
		public enum rowIds
		{		Cyclone,
		Ticonderoga,
		Arsenal,
		Huchuan,
		Armidale,
		Iowa,
		Invincible,
		OliverHazardPerry,
		Type209 } ;

		/// <summary>
		/// Parallel to rowIds and in the same order; nothing in this class reads it.
		/// </summary>
		public string[] rowNames = {"Cyclone","Ticonderoga","Arsenal","Huchuan","Armidale","Iowa","Invincible","OliverHazardPerry","Type209"};
		
		
		/// <summary>
		/// Public and mutable; the index lookups stay correct only while the first nine entries
		/// keep the constructor's order.
		/// </summary>
		public List<ShipInfoTableRow> Rows = new List<ShipInfoTableRow>();
		
		
		/// <summary>
		/// Each row gets 23 strings, all kept as text, and the last nine of each are lists of ten
		/// comma-separated numbers. Some rows pass an empty string in the eighth position where
		/// others pass a number.
		/// </summary>
		private ShipInfoTable()
		{
				// Index 0, matching rowIds.Cyclone; each later Add takes the next index in enum
				// order.
				Rows.Add	(new ShipInfoTableRow(
				"Cyclone",
				"icon_cyclone",
				"Cyclone",
				"3",
				"5",
				"0",
				"Cyclone",
				"3",
				"4",
				"0",
				"0",
				"0",
				"Cyclone",
				"0",
				"40,60,80,100,120,140,160,180,200,200",
				"40,60,80,100,120,140,160,180,200,200",
				"50,100,150,200,250,300,350,400,450,500",
				"50,100,150,200,250,300,350,400,450,500",
				"50,100,150,200,250,300,350,400,450,500",
				"50,100,150,200,250,300,350,400,450,500",
				"40,60,80,100,120,140,160,180,200,200",
				"40,60,80,100,120,140,160,180,200,200",
				"40,60,80,100,120,140,160,180,200,200"));
				Rows.Add	(new ShipInfoTableRow(
				"Ticonderoga",
				"icon_ticonderoga",
				"Ticonderoga",
				"5",
				"7",
				"0",
				"Ticonderoga",
				"4",
				"6",
				"0",
				"6000",
				"400",
				"Ticonderoga",
				"400",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260"));
				Rows.Add	(new ShipInfoTableRow(
				"Arsenal",
				"icon_arsenal",
				"Arsenal",
				"6",
				"8",
				"0",
				"Arsenal",
				"6",
				"7",
				"600",
				"0",
				"600",
				"Arsenal",
				"600",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260"));
				Rows.Add	(new ShipInfoTableRow(
				"Huchuan",
				"icon_huchuan",
				"Huchuan",
				"4",
				"6",
				"4",
				"Huchuan",
				"",
				"0",
				"0",
				"2000",
				"300",
				"Huchuan",
				"300",
				"40,60,80,100,120,140,160,180,200,200",
				"40,60,80,100,120,140,160,180,200,200",
				"50,100,150,200,250,300,350,400,450,500",
				"50,100,150,200,250,300,350,400,450,500",
				"50,100,150,200,250,300,350,400,450,500",
				"50,100,150,200,250,300,350,400,450,500",
				"40,60,80,100,120,140,160,180,200,200",
				"40,60,80,100,120,140,160,180,200,200",
				"40,60,80,100,120,140,160,180,200,200"));
				Rows.Add	(new ShipInfoTableRow(
				"Armidale",
				"icon_armidale",
				"Armidale",
				"4",
				"6",
				"3",
				"Armidale",
				"",
				"0",
				"0",
				"200",
				"50",
				"Armidale",
				"50",
				"40,60,80,100,120,140,160,180,200,200",
				"40,60,80,100,120,140,160,180,200,200",
				"50,100,150,200,250,300,350,400,450,500",
				"50,100,150,200,250,300,350,400,450,500",
				"50,100,150,200,250,300,350,400,450,500",
				"50,100,150,200,250,300,350,400,450,500",
				"40,60,80,100,120,140,160,180,200,200",
				"40,60,80,100,120,140,160,180,200,200",
				"40,60,80,100,120,140,160,180,200,200"));
				Rows.Add	(new ShipInfoTableRow(
				"Iowa",
				"icon_iowa",
				"Iowa",
				"5",
				"8",
				"0",
				"Iowa",
				"5",
				"7",
				"1000",
				"0",
				"1000",
				"Iowa",
				"1000",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260"));
				Rows.Add	(new ShipInfoTableRow(
				"Invincible",
				"icon_invincible",
				"Invincible",
				"6",
				"8",
				"6",
				"Invincible",
				"",
				"0",
				"1000",
				"0",
				"1000",
				"Invincible",
				"1000",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260"));
				Rows.Add	(new ShipInfoTableRow(
				"OliverHazardPerry",
				"icon_oliver",
				"OliverHazardPerry",
				"6",
				"7",
				"5",
				"OliverHazardPerry",
				"",
				"0",
				"800",
				"0",
				"500",
				"OliverHazardPerry",
				"500",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"100,150,200,250,300,350,400,450,500,550",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260",
				"80,100,120,140,160,180,200,220,240,260"));
				Rows.Add	(new ShipInfoTableRow(
				"Type209",
				"icon_oliver",
				"Type209",
				"1",
				"2",
				"4",
				"Type209",
				"",
				"0",
				"800",
				"0",
				"0",
				"Type209",
				"0",
				"100,200,300,400,500,600,700,800,900,1000",
				"100,200,300,400,500,600,700,800,900,1000",
				"100,200,300,400,500,600,700,800,900,1000",
				"100,200,300,400,500,600,700,800,900,1000",
				"100,200,300,400,500,600,700,800,900,1000",
				"100,200,300,400,500,600,700,800,900,1000",
				"100,200,300,400,500,600,700,800,900,1000",
				"100,200,300,400,500,600,700,800,900,1000",
				"100,200,300,400,500,600,700,800,900,1000"));
		}
		
		/// <summary>
		/// The first read triggers the one-time construction through the nested holder, and every
		/// call returns that same object.
		/// </summary>
		public static ShipInfoTable Instance
		{
			get
			{
				return NestedShipInfoTable.instance;
			}
		}
		
		/// <summary>
		/// Casts the enum to its underlying int and indexes Rows directly. For example, rowIds.Iowa
		/// gives 5, which is the sixth row added, "Iowa". The method returns null only when the
		/// catch below runs.
		/// </summary>
		public ShipInfoTableRow GetRow(rowIds rowID)
		{
			ShipInfoTableRow row = null;
			
			try
			{
				row = Rows[(int)rowID];
			}
			catch (KeyNotFoundException ex)
			{
				// Logs to Unity's console and falls through, so the method returns null instead of
				// throwing.
				Debug.LogError(rowID + " not found: " + ex.Message);
			}
			
			return row;
		}
		
		
		/// <summary>
		/// Looks up by member name, case-sensitively, then uses the same enum-to-index path as the
		/// other overload.
		/// </summary>
		public ShipInfoTableRow GetRow(string rowString)
		{
			ShipInfoTableRow row = null;
			
			try
			{
				// Enum.Parse also accepts numeric strings, so "2" yields Arsenal, while "iowa" or
				// "" throws ArgumentException. A null string throws ArgumentNullException, and a
				// number past the end of Rows makes the indexer throw ArgumentOutOfRangeException.
				// Both derive from ArgumentException, so all of these end in the catch below.
				row = Rows[(int)Enum.Parse(typeof(rowIds), rowString)];
			}
			catch (ArgumentException)
			{
				Debug.LogError(rowString + 
				               " is not a member of the rowIds enumeration.");
			}
			
			// Null when the string did not resolve, so callers must check before using the row.
			return row;
		}
		
	}
	
}
