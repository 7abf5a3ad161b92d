/*
 * Keeps two caches built from the same input strings. For each added string, one dictionary stores
 * the result of ChineseToEnglish.GetSpellStringSupper and the other stores the result of
 * ChineseToEnglish.Convert. Add, Remove and Clear always change both dictionaries together, so the
 * two hold the same keys and Count can read either one. Lookups by string or by position return an
 * empty string, rather than failing, when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 谷歌码(查找可以用汉字拼音以及字符来匹配的谷歌码)
    /// </summary>
    public class CNGoogle
    {
        /// <summary>
        /// The key is the string exactly as added, and the value is its GetSpellStringSupper
        /// result. Add and Remove test membership only against this dictionary, so it decides
        /// membership for both caches.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> _cnToSpellChar
                                                            = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// Holds the Convert result under the same keys as _cnToSpellChar.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> _cnToChars
                                                            = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// 添加
        /// </summary>
        public void Add(string info)
        {
            // An empty string is skipped without converting anything, so it can never become a
            // key.
            if (info != "")
            {
                // A string that is already present is ignored, so its first conversion is kept and
                // Dictionary.Add never receives a duplicate key.
                if (!_cnToSpellChar.ContainsKey(info))
                {
                    string sp = ChineseToEnglish.GetSpellStringSupper(info);
                    _cnToSpellChar.Add(info, sp);
                    sp = ChineseToEnglish.Convert(info);
                    _cnToChars.Add(info, sp);
                }
            }
        }

        /// <summary>
        /// 清除全部
        /// </summary>
        public void Clear()
        {
            _cnToSpellChar.Clear();
            _cnToChars.Clear();
        }

        /// <summary>
        /// 移除单个
        /// </summary>
        public void Remove(string info)
        {
            // Membership is checked in one dictionary only, and the entry is then dropped from
            // both so their key sets stay equal.
            if (_cnToSpellChar.ContainsKey(info))
            {
                _cnToSpellChar.Remove(info);
                _cnToChars.Remove(info);
            }
        }

        /// <summary>
        /// 得到字典中字符串的所有拼音首字母串，不翻译英文和数字，不在字典中则返回空串。
        /// </summary>
        public string GetSpellChar(string info)
        {
            if (_cnToSpellChar.ContainsKey(info))
            {
                return _cnToSpellChar[info];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 得到字符串对应的所有字符串(英文和数字不翻译)---用于查询
        /// </summary>
        public string GetAllChars(string info)
        {
            if (_cnToChars.ContainsKey(info))
            {
                return _cnToChars[info];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 字典数量
        /// </summary>
        public int Count
        {
            get { return _cnToSpellChar.Count; }
        }

        /// <summary>
        /// 得到指定序列的所有拼音首字母串，不翻译英文和数字，序列无效则返回空串。
        /// </summary>
        /// <param name="index">序列</param>
        public string GetSpellCharAt(int index)
        {
            // A position is mapped to a key by copying the dictionary's key enumeration into a new
            // array on every call, so each call costs time and memory in proportion to Count.
            if (index >= 0 && index < _cnToSpellChar.Count)
            {
                string[] keys = new string[_cnToSpellChar.Count];
                _cnToSpellChar.Keys.CopyTo(keys, 0);
                return _cnToSpellChar[keys[index]];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 得到指定序列的所有字符串(英文和数字不翻译)---用于查询
        /// </summary>
        /// <param name="index">序列</param>
        public string GetAllCharsAt(int index)
        {
            // Uses the same key-copy approach as GetSpellCharAt, applied to the Convert results.
            if (index >= 0 && index < _cnToChars.Count)
            {
                string[] keys = new string[_cnToChars.Count];
                _cnToChars.Keys.CopyTo(keys, 0);
                return _cnToChars[keys[index]];
            }
            else
            {
                return "";
            }
        }
    }
}
