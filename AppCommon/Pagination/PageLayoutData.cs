/*
 * Describes each page as a list of sprite names in an atlas, plus the default background colour.
 */
using System;
using UnityEngine;

namespace Seldalia.AppCommon.Pagination
{
    /// <summary>ページレイアウトデータ（背景の既定色と各ページのスプライト名）</summary>
    public class PageLayoutData : ScriptableObject
    {
        public Color defaultColor;
        public PageData[] pages;
    }

    [Serializable]
    public class PageData
    {
        public string[] sprites;
    }
}
