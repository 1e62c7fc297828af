/*
 * Works with hierarchical menu keys, which are digit strings where each level adds a fixed number
 * of characters (typeSpan) to its parent's key. A key's length therefore gives its depth, and its
 * prefixes give its ancestors. The parent, child and sibling tests compare lengths and prefixes
 * after turning null into empty and trimming. The tree-text methods turn a key into an indent of
 * full-width spaces. The neighbor-aware overloads also add a box-drawing glyph, chosen by whether
 * the previous and next keys are direct children.
 */
using System;
using System.Web;
using System.Text;


namespace H
{
	/// <summary>
	/// 值的大小,可以看成排序的先后顺序
	/// 对比字符串的大小的方式，如果字符串的length相同还是按原来的方式比较
	/// 如果字符串的length不同，length比较小（或大）的认为是小（或大）
	/// 步长有几个键值数字组成，如果是2那么父级的键值为child.len - 2
	/// 例如：10--101--1010--10101--101010
	/// </summary>
	public static class KeyNumberHelper
	{
		/// <summary>
        /// 值的大小,可以看成排序的先后顺序
        /// 对比字符串的大小的方式，如果字符串的length相同还是按原来的方式比较
        /// 如果字符串的length不同，length比较小（或大）的认为是小（或大）
		/// 步长有几个键值数字组成，如果是2那么父级的键值为child.len - 2
        /// 例如：10--101--1010--10101--101010
		/// </summary>
		/// <param name="typeSpan"></param>
		/// <param name="parement"></param>
		/// <param name="child"></param>
		/// <returns></returns>
        public static bool IsChildKeyNumber(int typeSpan, string parement, string child)
        {
			// Null keys count as empty and whitespace is trimmed, so "10 " and "10" compare equal.
			parement = parement ?? string.Empty;
			child = child ?? string.Empty;
			parement = parement.Trim();
			child = child.Trim();

            // A span of zero or less cannot describe levels, so it throws instead of returning
            // false.
            if (!(typeSpan > 0))
                throw new Exception("步长不能小于0");

            // A direct child is exactly one level deeper. With span 2, "1010" can be a child of
            // "10", but "101010" cannot.
            if (!(parement.Length + typeSpan == child.Length))
                return false;

            // The child must begin with the whole parent key, so "1110" is not a child of "10".
            // The length check above keeps this Substring in range.
            if (parement != child.Substring(0, parement.Length))
                return false;

            return true;
        }


		/// <summary>
		/// 取根节点，如果typeSpan设置过大，取到的跟节点可能不正确
		/// </summary>
		/// <param name="typeSpan"></param>
		/// <param name="child"></param>
		/// <returns></returns>
		public static string GetRootKeyNumber(int typeSpan, string child)
		{
			child = child ?? string.Empty;
			child = child.Trim();

			// Keys no longer than the span are already roots and come back as given.
			if (child.Length <= typeSpan)
				return child;

			// Longer keys are cut to their first two characters whatever the span, so "101010"
			// yields "10".
			return child.Substring(0, 2);
		}

		/// <summary>
		/// 取父级
		/// </summary>
		/// <param name="typeSpan"></param>
		/// <param name="child"></param>
		/// <returns></returns>
		public static string GetParentKeyNumber(int typeSpan, string child)
		{
			child = child ?? string.Empty;
			child = child.Trim();

			// Top-level keys have no parent, so the root helper returns them unchanged.
			if (child.Length <= typeSpan)
				return GetRootKeyNumber(typeSpan, child);

			// Dropping the last span characters climbs one level: with span 2, "101010" becomes
			// "1010".
			return child.Substring(0, child.Length - typeSpan);
		}
	
		/// <summary>
		/// 取得菜单是不是兄弟级别的
		/// </summary>
		/// <param name="typeSpan"></param>
		/// <param name="menu1"></param>
		/// <param name="menu2"></param>
		/// <returns></returns>
		public static bool IsSamelevelMenu(int typeSpan, string menu1, string menu2)
		{
			menu1 = menu1 ?? string.Empty;
			menu2 = menu2 ?? string.Empty;
			menu1 = menu1.Trim();
			menu2 = menu2.Trim();

			// Siblings must be at the same depth, so keys of different length are never siblings.
			if (menu1.Length != menu2.Length)
				return false;

			// Keys shorter than the span pass on length alone. Otherwise everything before the
			// last span characters must match, so "1010" and "1011" are siblings, while "1010" and
			// "1110" are not.
			if (menu1.Length >= typeSpan)
			{
				if (menu1.Substring(0, menu1.Length - typeSpan) != menu2.Substring(0, menu1.Length - typeSpan))
					return false;
			}

			return true;
		}

		/// <summary>
		/// 取菜单的层级
		/// </summary>
		/// <param name="typeSpan"></param>
		/// <param name="menuKeyNumber"></param>
		/// <returns></returns>
		public static int GetMenuLevel(int typeSpan, string menuKeyNumber)
		{
			// Integer division gives the depth, so "101010" with span 2 is level 3. The key must
			// not be null here, because this method does not normalize it.
			return menuKeyNumber.Length / typeSpan;
		}

		/// <summary>
		/// 获取节点名称
		/// </summary>
		/// <param name="keyNumber"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public static string GetTreeNodeText(string keyNumber, string name)
		{
            keyNumber = keyNumber ?? string.Empty;
            name = name ?? string.Empty;
            keyNumber = keyNumber.Trim();
            name = name.Trim();

			StringBuilder sb = new StringBuilder();
			// The indent is one full-width space per character beyond the first two, so "10" gets
			// none and "1010" gets two.
			for (int i = 0; i < keyNumber.Length - 2; i++)
			{
				sb.Append("　");
			}
			return sb.Append(name).ToString();
		}

		/// <summary>
        /// 树状快速显示 (确切来说取得某节点的层）按自有的规律设计的算法
		/// </summary>
		/// <param name="keyNumber"></param>
		/// <param name="name"></param>
		/// <param name="preTrimSize"></param>
		/// <returns></returns>
        public static string GetTreeNodeText(string keyNumber, string name, int preTrimSize)
        {
            keyNumber = keyNumber ?? string.Empty;
            name = name ?? string.Empty;
			keyNumber = keyNumber.Trim();
            name = name.Trim();

            StringBuilder sb = new StringBuilder();
            // Starting the count at preTrimSize removes that many spaces from the indent. "101010"
            // with preTrimSize 1 gets three spaces, and the loop adds none when the count would be
            // negative.
            for (int i = preTrimSize; i < keyNumber.Length - 2; i++)
            {
                sb.Append("　");
            }
            return sb.Append(name).ToString();
        }

		/// <summary>
		/// 按自有的规律设计的算法,只是我认为方向，由3个节点组成
		/// </summary>
		/// <param name="typeSpan"></param>
		/// <param name="preKeyNumber"></param>
		/// <param name="midKeyNumber"></param>
		/// <param name="nextKeyNumber"></param>
		/// <param name="name"></param>
		/// <returns></returns>
        public static string GetTreeNodeText(int typeSpan, string preKeyNumber, string midKeyNumber, string nextKeyNumber, string name)
        {
            preKeyNumber = preKeyNumber ?? string.Empty;
            preKeyNumber = preKeyNumber.Trim();
            midKeyNumber = midKeyNumber ?? string.Empty;
            midKeyNumber = midKeyNumber.Trim();
            nextKeyNumber = nextKeyNumber ?? string.Empty;
            nextKeyNumber = nextKeyNumber.Trim();

            // Each counter starts at 1. The previous and next counters become 2 when their child
            // relation holds and 0 otherwise, while the middle counter stays 1.
            int preCountTrim = 1;
            int midCountTrim = 1;
            int nextCountTrim = 1;

            if (KeyNumberHelper.IsChildKeyNumber(typeSpan, preKeyNumber, midKeyNumber))
            {
                preCountTrim++;
            }
            else
            {
                preCountTrim--;
            }

            if (KeyNumberHelper.IsChildKeyNumber(typeSpan, midKeyNumber, nextKeyNumber))
            {
                nextCountTrim++;
            }
            else
            {
                nextCountTrim--;
            }

            // The digits form a code such as "212", meaning the middle key is a child of the
            // previous key and the parent of the next. The four patterns cover every combination,
            // so the empty-string return is not reached.
            string checkCountTrim = preCountTrim.ToString() + midCountTrim.ToString() + nextCountTrim.ToString();
            string[] checkData = new string[] { "010", "012", "210", "212" };
            string[] splitData = new string[] { "┫", "┓", "┛", "┃" };
            StringBuilder sb = new StringBuilder();
            // The indent is one full-width space per character of the middle key.
            for (int i = 0; i < midKeyNumber.Length; i++)
            {
                sb.Append("　");
            }
            for (int i = 0; i < checkData.Length; i++)
            {
                if (checkData[i] == checkCountTrim)
                    return sb.Append(splitData[i]).Append(name).ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 按自有的规律设计的算法,只是我认为方向，由2个节点组成
        /// </summary>
        /// <param name="typeSpan"></param>
        /// <param name="keyNumber"></param>
        /// <param name="nextKeyNumber"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetTreeNodeText(int typeSpan, string keyNumber, string nextKeyNumber, string name)
        {
            keyNumber = keyNumber ?? string.Empty;
            keyNumber = keyNumber.Trim();
            nextKeyNumber = nextKeyNumber ?? string.Empty;
            nextKeyNumber = nextKeyNumber.Trim();

            int curCountTrim = 1;
            int nextCountTrim = 1;

            // IsChildKeyNumber throws when typeSpan is not positive, so callers must pass a span
            // of at least 1.
            if (KeyNumberHelper.IsChildKeyNumber(typeSpan, keyNumber, nextKeyNumber))
            {
                nextCountTrim++;
            }
            else
            {
                nextCountTrim--;
            }

            // The current counter is always 1, so the code is "12" (┓) when the next key is a
            // child and "10" (┛) otherwise. With span 2, "10" followed by "1010" gives "12".
            string checkCountTrim = curCountTrim.ToString() + nextCountTrim.ToString();
            string[] checkData = new string[] { "00", "12", "10" };
            string[] splitData = new string[] { "┫", "┓", "┛" };
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < keyNumber.Length; i++)
            {
                sb.Append("　");
            }
            for (int i = 0; i < checkData.Length; i++)
            {
                if (checkData[i] == checkCountTrim)
                    return sb.Append(splitData[i]).Append(name).ToString();
            }
            return string.Empty;
        }
	}
}
