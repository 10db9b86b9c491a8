/*
 * Holds one row of a ship table built from string cell values. The constructor copies the text
 * columns as they are and parses seven numeric columns into int fields. A parse failure is logged
 * and leaves 0 in that field. GetStringData returns any column as text by its case-insensitive
 * name. ToString writes every column as a labelled segment.
 */
using UnityEngine;
using GoogleFu;
using System;
using System.Xml.Serialization;


namespace GoogleFu {
/// <summary>
/// Marked Serializable with public fields, so Unity can serialize the row.
/// </summary>
[Serializable]
public class ShipInfoTableRow {public string _NAME;
public string _ICONNAME;
public string _GRAPHNAME1;
public string _ORIGINAL1;
public int _MAXHEALTH;
public int _MAXRELOAD;
public string _GRAPHNAME2;
public string _ORIGINAL2;
public int _MAXAMMO;
public int _HARDCOST;
public int _SOFTCOST;
public int _SINGLECOST;
public string _ORIGINAL3;
public int _STEAMCOST;
public string _HEALTHCOSTS;
public string _RELOADCOSTS;
public string _AMMOCOSTS;
public string _SINGLEHEALTHCOSTS;
public string _SINGLERELOADCOSTS;
public string _SINGLEAMMOCOSTS;
public string _STEAMHEALTHCOSTS;
public string _STEAMRELOADCOSTS;
public string _STEAMAMMOCOSTS;
/// <summary>
/// Every argument arrives as a string and is matched by position, so the caller must pass the cells
/// in exactly this order.
/// </summary>
public ShipInfoTableRow(string __NAME, string __ICONNAME, string __GRAPHNAME1, string __ORIGINAL1, string __MAXHEALTH, string __MAXRELOAD, string __GRAPHNAME2, string __ORIGINAL2, string __MAXAMMO, string __HARDCOST, string __SOFTCOST, string __SINGLECOST, string __ORIGINAL3, string __STEAMCOST, string __HEALTHCOSTS, string __RELOADCOSTS, string __AMMOCOSTS, string __SINGLEHEALTHCOSTS, string __SINGLERELOADCOSTS, string __SINGLEAMMOCOSTS, string __STEAMHEALTHCOSTS, string __STEAMRELOADCOSTS, string __STEAMAMMOCOSTS)
{
this._NAME = __NAME;
this._ICONNAME = __ICONNAME;
this._GRAPHNAME1 = __GRAPHNAME1;
this._ORIGINAL1 = __ORIGINAL1;
// When parsing fails, TryParse sets tempint to 0, so "12" gives 12 while "abc", "" or null gives 0
// after the error is logged.
int tempint;	if(int.TryParse(__MAXHEALTH,out tempint))
{
}
else
{
Debug.LogError("Failed To Convert MAXHEALTH string: "+ __MAXHEALTH +" to int");
}
// The value is assigned whether or not parsing succeeded, so a failed column leaves 0 rather than
// stopping construction.
this._MAXHEALTH = tempint;
int tempint1;	if(int.TryParse(__MAXRELOAD,out tempint1))
{
}
else
{
Debug.LogError("Failed To Convert MAXRELOAD string: "+ __MAXRELOAD +" to int");
}
this._MAXRELOAD = tempint1;
this._GRAPHNAME2 = __GRAPHNAME2;
this._ORIGINAL2 = __ORIGINAL2;
int tempint2;	if(int.TryParse(__MAXAMMO,out tempint2))
{
}
else
{
Debug.LogError("Failed To Convert MAXAMMO string: "+ __MAXAMMO +" to int");
}
this._MAXAMMO = tempint2;
int tempint3;	if(int.TryParse(__HARDCOST,out tempint3))
{
}
else
{
Debug.LogError("Failed To Convert HARDCOST string: "+ __HARDCOST +" to int");
}
this._HARDCOST = tempint3;
int tempint4;	if(int.TryParse(__SOFTCOST,out tempint4))
{
}
else
{
Debug.LogError("Failed To Convert SOFTCOST string: "+ __SOFTCOST +" to int");
}
this._SOFTCOST = tempint4;
int tempint5;	if(int.TryParse(__SINGLECOST,out tempint5))
{
}
else
{
Debug.LogError("Failed To Convert SINGLECOST string: "+ __SINGLECOST +" to int");
}
this._SINGLECOST = tempint5;
this._ORIGINAL3 = __ORIGINAL3;
int tempint6;	if(int.TryParse(__STEAMCOST,out tempint6))
{
}
else
{
Debug.LogError("Failed To Convert STEAMCOST string: "+ __STEAMCOST +" to int");
}
this._STEAMCOST = tempint6;
this._HEALTHCOSTS = __HEALTHCOSTS;
this._RELOADCOSTS = __RELOADCOSTS;
this._AMMOCOSTS = __AMMOCOSTS;
this._SINGLEHEALTHCOSTS = __SINGLEHEALTHCOSTS;
this._SINGLERELOADCOSTS = __SINGLERELOADCOSTS;
this._SINGLEAMMOCOSTS = __SINGLEAMMOCOSTS;
this._STEAMHEALTHCOSTS = __STEAMHEALTHCOSTS;
this._STEAMRELOADCOSTS = __STEAMRELOADCOSTS;
this._STEAMAMMOCOSTS = __STEAMAMMOCOSTS;
}
/// <summary>
/// colID is upper-cased before matching, so "maxHealth" finds MAXHEALTH. A null colID throws at
/// ToUpper.
/// </summary>
public string GetStringData(string colID)
{
string retStr = string.Empty;
switch(colID.ToUpper())
{
case "NAME":
{
// String fields are read through ToString(), so a field holding null throws here instead of
// returning an empty string.
retStr = _NAME.ToString();
break;
}		
case "ICONNAME":
{
retStr = _ICONNAME.ToString();
break;
}		
case "GRAPHNAME1":
{
retStr = _GRAPHNAME1.ToString();
break;
}		
case "ORIGINAL1":
{
retStr = _ORIGINAL1.ToString();
break;
}		
case "MAXHEALTH":
{
// Int columns are formatted as numbers, so a column whose parse failed returns "0".
retStr = _MAXHEALTH.ToString();
break;
}		
case "MAXRELOAD":
{
retStr = _MAXRELOAD.ToString();
break;
}		
case "GRAPHNAME2":
{
retStr = _GRAPHNAME2.ToString();
break;
}		
case "ORIGINAL2":
{
retStr = _ORIGINAL2.ToString();
break;
}		
case "MAXAMMO":
{
retStr = _MAXAMMO.ToString();
break;
}		
case "HARDCOST":
{
retStr = _HARDCOST.ToString();
break;
}		
case "SOFTCOST":
{
retStr = _SOFTCOST.ToString();
break;
}		
case "SINGLECOST":
{
retStr = _SINGLECOST.ToString();
break;
}		
case "ORIGINAL3":
{
retStr = _ORIGINAL3.ToString();
break;
}		
case "STEAMCOST":
{
retStr = _STEAMCOST.ToString();
break;
}		
case "HEALTHCOSTS":
{
retStr = _HEALTHCOSTS.ToString();
break;
}		
case "RELOADCOSTS":
{
retStr = _RELOADCOSTS.ToString();
break;
}		
case "AMMOCOSTS":
{
retStr = _AMMOCOSTS.ToString();
break;
}		
case "SINGLEHEALTHCOSTS":
{
retStr = _SINGLEHEALTHCOSTS.ToString();
break;
}		
case "SINGLERELOADCOSTS":
{
retStr = _SINGLERELOADCOSTS.ToString();
break;
}		
case "SINGLEAMMOCOSTS":
{
retStr = _SINGLEAMMOCOSTS.ToString();
break;
}		
case "STEAMHEALTHCOSTS":
{
retStr = _STEAMHEALTHCOSTS.ToString();
break;
}		
case "STEAMRELOADCOSTS":
{
retStr = _STEAMRELOADCOSTS.ToString();
break;
}		
case "STEAMAMMOCOSTS":
{
retStr = _STEAMAMMOCOSTS.ToString();
break;
}		
}
// A name that matches no case falls through the switch and returns the empty string.
return retStr;
}
/// <summary>
/// Builds one "{NAME : value} " segment per field in declaration order, so the result ends with a
/// trailing space and throws if any string field is null.
/// </summary>
public override string ToString()
{
string outStr = string.Empty;
outStr += "{"+"NAME : "+_NAME.ToString()+"} ";
outStr += "{"+"ICONNAME : "+_ICONNAME.ToString()+"} ";
outStr += "{"+"GRAPHNAME1 : "+_GRAPHNAME1.ToString()+"} ";
outStr += "{"+"ORIGINAL1 : "+_ORIGINAL1.ToString()+"} ";
outStr += "{"+"MAXHEALTH : "+_MAXHEALTH.ToString()+"} ";
outStr += "{"+"MAXRELOAD : "+_MAXRELOAD.ToString()+"} ";
outStr += "{"+"GRAPHNAME2 : "+_GRAPHNAME2.ToString()+"} ";
outStr += "{"+"ORIGINAL2 : "+_ORIGINAL2.ToString()+"} ";
outStr += "{"+"MAXAMMO : "+_MAXAMMO.ToString()+"} ";
outStr += "{"+"HARDCOST : "+_HARDCOST.ToString()+"} ";
outStr += "{"+"SOFTCOST : "+_SOFTCOST.ToString()+"} ";
outStr += "{"+"SINGLECOST : "+_SINGLECOST.ToString()+"} ";
outStr += "{"+"ORIGINAL3 : "+_ORIGINAL3.ToString()+"} ";
outStr += "{"+"STEAMCOST : "+_STEAMCOST.ToString()+"} ";
outStr += "{"+"HEALTHCOSTS : "+_HEALTHCOSTS.ToString()+"} ";
outStr += "{"+"RELOADCOSTS : "+_RELOADCOSTS.ToString()+"} ";
outStr += "{"+"AMMOCOSTS : "+_AMMOCOSTS.ToString()+"} ";
outStr += "{"+"SINGLEHEALTHCOSTS : "+_SINGLEHEALTHCOSTS.ToString()+"} ";
outStr += "{"+"SINGLERELOADCOSTS : "+_SINGLERELOADCOSTS.ToString()+"} ";
outStr += "{"+"SINGLEAMMOCOSTS : "+_SINGLEAMMOCOSTS.ToString()+"} ";
outStr += "{"+"STEAMHEALTHCOSTS : "+_STEAMHEALTHCOSTS.ToString()+"} ";
outStr += "{"+"STEAMRELOADCOSTS : "+_STEAMRELOADCOSTS.ToString()+"} ";
outStr += "{"+"STEAMAMMOCOSTS : "+_STEAMAMMOCOSTS.ToString()+"} ";
return outStr;
}
}
}
