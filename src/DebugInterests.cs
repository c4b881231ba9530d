/*
 * Groups string constants, each a label value for a debug interest, reachable through its short
 * constant name.
 */
using UnityEngine;

public class DebugInterests
{
    public const string S = "server";
    public const string D = "database";
	public const string A = "assetsmanager";
	public const string IO = "io";
	public const string AL = "developer_one";
	public const string NK = "developer_two";
	public const string NC = "developer_three";
	public const string BE = "developer_four";
	public const string ME = "developer_five";
}
