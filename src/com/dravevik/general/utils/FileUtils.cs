/*
 * Splits a text asset into rows of tab-separated fields, skipping the header lines and empty
 * lines.
 */
using System;
using UnityEngine;

namespace com.dravevik.general.utils{
	public static class FileUtils {
		public static string[][] ParseCSV(TextAsset textFile, int headerLinesNum = 1){
            string[] lines = textFile.text.Split(new char[] {'\n'});
            int linesCount = 0;
            // The first pass counts the rows so the result array has exactly the right size. Lines
            // ending in \r keep it, so a line holding only \r counts as a row.
            for (int i = headerLinesNum; i < lines.Length; ++i){
                if (!string.IsNullOrEmpty(lines[i])){
                    ++linesCount;
                }
            }

            string[][] entries = new string[linesCount][];
            int n = 0;
            for (int i = headerLinesNum; i < lines.Length; ++i){
                if (!string.IsNullOrEmpty(lines[i])){
                    // Quotes are removed, not treated as quoting. A tab inside quotes still splits
                    // the field. For example, a"x\ty" gives the fields ax and y.
                    string[] entryLine = lines[i].Replace("\"", string.Empty).Split(new char[] {'\t'});
                    entries[n] = entryLine;
                    ++n;
                }
            }
            return entries;
        }
	}
}
