/*
 * Loads a comma-separated table through the resource manager, filters its lines and indexes each
 * cell by its row number and column title so callers can read values with Find. The constructor
 * sets the skip rules before LoadFile runs, since Parse and the row filters read them. Parse
 * normalizes line endings and hands the lines to ManufactureRows, which drops empty lines, lines
 * whose first cell is the skip token and lines whose second cell is empty, then strips one leading
 * comma. Cells are split on plain commas, with no quote handling.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using global::Manager;

public class CSVReader
{
    /// <summary>
    /// Keyed by filtered row index and title, so the title row itself is never stored as data.
    /// </summary>
    Dictionary<Key, string> _dic = null;

    List<string> _rows;
    List<string> _titles;

    /// <summary>
    /// Set only by the constructor: a row is dropped when its first cell equals _skipToken or its
    /// cell at _idCheckColumn is empty, and columns titled _skipCommentColumn in any case are not
    /// indexed.
    /// </summary>
    string _skipToken;
    int _skipCheckColumn;
    int _idCheckColumn;
    string _skipCommentColumn;
    #region Constructor
    public CSVReader(string file)
    {
        _skipToken = "//";

        _skipCheckColumn = 0;

        _idCheckColumn = 1;

        _skipCommentColumn = "comment";

        _dic = new Dictionary<Key, string>();

        LoadFile(file);
    }
    #endregion
    bool LoadFile(string key)
    {
        DebugEx.Log("Load Table File : " + key);
        // Returns false on a missing or empty asset; the constructor ignores that result, so _rows
        // stays null and GetRowCount logs and returns 0.
        TextAsset textAsset =  ResourceManager.Instance.LoadPrefab(ResourceType.Type.Table, key) as TextAsset;
        if( null == textAsset ) return false;

        if( textAsset.text.Length == 0 ) return false;

        Parse( textAsset.text );
        return true;
    }

    void Parse(string text)
    {
        // Without this, splitting on '\n' would leave a trailing '\r' in the last cell of each
        // row.
        text = text.Replace("\r\n", "\n");

        _rows = ManufactureRows(text.Split('\n'));
        // After filtering, row 0 is the title row, so data rows are numbered from 1 and Find
        // expects those numbers. Empty titles keep their place, so each title stays paired with
        // its own cell, and their cells are skipped.
        _titles = new List<string>(_rows[0].Split(','));

        for (int i = 1; i < _rows.Count; ++i)
        {
            string[] cells = _rows[i].Split(',');
            for (int j = 0; j < _titles.Count; ++j)
            {
                if (_titles[j].Length == 0 || _skipCommentColumn == _titles[j].ToLower()) continue;
                // When two columns share a title, the first column's value is kept for that row.
                if (_dic.ContainsKey(new Key(i, _titles[j]))) continue;
                _dic.Add(new Key(i, _titles[j]), cells[j]);
            }
        }
    }

    List<string> ManufactureRows(string[] rows)
    {
        List<string> tempRows = RemoveNullString(rows);
        tempRows = RemoveUnnecessaryRow(tempRows);

        // Runs after the skip checks, so they see the line before its leading comma is removed;
        // for example ",a,b" is checked with column 1 = "a" and stored as "a,b".
        for (int i = 0; i < tempRows.Count; ++i)
        {
            if (tempRows[i][0] != ',') continue;

            tempRows[i] = tempRows[i].Remove(0, 1);
        }

        return tempRows;
    }

    List<string> RemoveNullString(string[] text)
    {
        var result = new List<string>();
        foreach (string item in text)
        {
            if (string.IsNullOrEmpty(item)) continue;
            result.Add(item);
        }
        return result;
    }

    List<string> RemoveUnnecessaryRow(List<string> rows)
    {
        var removeRows = new List<string>();

        foreach (string row in rows)
        {
            string[] cells = row.Split(',');
            if (_skipToken == cells[_skipCheckColumn])
            {
                removeRows.Add(row);
                continue;
            }
            if (string.IsNullOrEmpty(cells[_idCheckColumn]))
            {
                removeRows.Add(row);
                continue;
            }
        }
        // Removal waits until after the loop because the list cannot change while it is being
        // enumerated; each matching line was queued once, so identical lines are all removed.
        foreach (string removeRow in removeRows)
        {
            rows.Remove(removeRow);
        }
        return rows;
    }
    #region Utils
    public int GetRowCount()
    {
        if (null == _rows)
        {
            Debug.LogError("Table rows is Null, Check Table Load");
            return 0;
        }
        return _rows.Count;
    }
    public string[] GetColumnTitle()
    {
        if (null == _titles)
        {
            Debug.LogError("Table rows is Null, Check Table Load");
            return null;
        }
        return _titles.ToArray();
    }

    /// <summary>
    /// A missing key logs and yields an empty string, so a missing column and an empty cell look
    /// the same to callers.
    /// </summary>
    public string Find(int row, string title)
    {
        var key = new Key(row, title);
        if (!_dic.ContainsKey(key))
        {
            Debug.LogError("CSVReader Error Not Contains Key. row :  " + row + ", title : " + title);
            return string.Empty;
        }
        return _dic[key];
    }
    #endregion
    /// <summary>
    /// Compares by value, so a freshly built Key(3, "hp") finds the entry stored by Parse; the hash
    /// combines row with the title's hash by XOR.
    /// </summary>
    class Key
    {
        public Key(int row, string title)
        {
            this.row = row;
            this.title = title;
        }

        public int row { set; get; }

        public string title { get; set; }
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            var key = obj as Key;
            if (null == key) return false;

            return key.row == row && key.title == title;
        }

        public bool Equals(Key key)
        {
            if (null == key) return false;

            return key.row == row && key.title == title;
        }

        public override int GetHashCode()
        {
            return row ^ title.GetHashCode();
        }

        public override string ToString()
        {
            return "Key{row=" + row + ", title=" + title + "}";
        }

        public static bool operator ==(Key a, Key b)
        {
            if (System.Object.ReferenceEquals(a, b)) return true;

            if (((object)a == null) || ((object)b == null)) return false;

            return a.row == b.row && a.title == b.title;
        }

        public static bool operator !=(Key a, Key b)
        {
            return !(a == b);
        }
    }
}
