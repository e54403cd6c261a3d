using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton reading the game's tables from Resources/Tables/&lt;Name&gt;.txt: tab-separated, the
/// first line the column names, the first column the row key.
/// </summary>
public class csTableManager : MonoBehaviour
{
	public enum TableKey
	{
		TableKey_Costume,
		TableKey_Stat,
		TableKey_Skill,
		TableKey_Passive,
	}

	public static csTableManager _instance;

	private Dictionary<TableKey, Dictionary<string, Dictionary<string, string>>> mTables = new Dictionary<TableKey, Dictionary<string, Dictionary<string, string>>>();

	private void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}

	public static csTableManager GetInstance()
	{
		if( _instance == null )
		{
			GameObject tmpGameObject = new GameObject( "TableManager" );
			_instance = tmpGameObject.AddComponent<csTableManager>();
		}

		return _instance;
	}

	/// <summary>
	/// The columns of the row whose key is _rowKey, or null when the table has no such row.
	/// </summary>
	public Dictionary<string, string> GetTableDictionary( TableKey _key, string _rowKey )
	{
		Dictionary<string, Dictionary<string, string>> tmpTable;
		if( !mTables.TryGetValue( _key, out tmpTable ) )
		{
			tmpTable = LoadTable( "Tables/" + _key.ToString().Replace( "TableKey_", string.Empty ) );
			mTables[_key] = tmpTable;
		}

		Dictionary<string, string> tmpRow;
		tmpTable.TryGetValue( _rowKey, out tmpRow );
		return tmpRow;
	}

	private Dictionary<string, Dictionary<string, string>> LoadTable( string _path )
	{
		Dictionary<string, Dictionary<string, string>> tmpTable = new Dictionary<string, Dictionary<string, string>>();
		TextAsset tmpText = Resources.Load<TextAsset>( _path );
		string[] tmpLines = tmpText.text.Replace( "\r", string.Empty ).Split( '\n' );
		string[] tmpColumns = tmpLines[0].Split( '\t' );
		for( int i = 1; i < tmpLines.Length; i++ )
		{
			if( tmpLines[i] == string.Empty )
			{
				continue;
			}
			string[] tmpCells = tmpLines[i].Split( '\t' );
			Dictionary<string, string> tmpRow = new Dictionary<string, string>();
			for( int j = 0; j < tmpColumns.Length && j < tmpCells.Length; j++ )
			{
				tmpRow[tmpColumns[j]] = tmpCells[j];
			}
			tmpTable[tmpCells[0]] = tmpRow;
		}
		return tmpTable;
	}
}
