/*
 * Treats five Money values as one amount. Arithmetic works component by component and always
 * returns a new instance. Comparisons hold only when every component satisfies them. The string
 * form joins the five parts with '|', and Arr flattens all components into one float array. A
 * static constructor prepares 200 consecutive name codes for money classes.
 */
using UnityEngine;
using System;
using GarriVel;

namespace PointAndClick
{
    [System.Serializable]
    public class TotalMoney
    {
        /// <summary>
        /// Five entries, matching DataSize.
        /// </summary>
        public Money[] Data = new Money[DataSize] {
        new Money(),
        new Money(),
        new Money(),
        new Money (),
        new Money()};

        static TotalMoney()
        {
            // Codes run from MoneyClass_1_1's value upward: start, start+1, … start+199.
            int[] mnc = new int[200];
            int start = (int)TextTemplateCode.MoneyClass_1_1;
            for (int i = 0; i < mnc.Length; i++)
            {
                mnc[i] = start + i;
            }
            _MoneyNameCode = mnc;
        }

        const int DataSize = 5;

        private static int[] _MoneyNameCode = null;
        public static int[] MoneyNameCode
        {
            get
            {
                return _MoneyNameCode;
            }
        }

        public float[] Arr
        {
            get
            {
                // Sized from the first Money's array length, and element j of entry i goes to
                // i*len+j; with length 3, Data[1].Arr[2] lands at index 5.
                float[] arr = new float[Data.Length * Data[0].Arr.Length];
                for (int i = 0; i < Data.Length; i++)
                {
                    for (int j = 0; j < Data[i].Arr.Length; j++)
                    {
                        arr[i * Data[i].Arr.Length + j] = Data[i].Arr[j];
                    }
                }
                return arr;
            }
        }

        /// <summary>
        /// Produces five Money strings separated by '|', such as "a|b|c|d|e".
        /// </summary>
        public override string ToString()
        {
            string str = "";
            for (int i = 0; i < DataSize; i++)
            {
                str += Data[i].ToString();
                if (i < DataSize - 1)
                    str += "|";
            }
            return str;
        }

        /// <summary>
        /// Each '|' piece fills the next entry in order. Fewer than five pieces leave the later
        /// entries null, and more than five throw IndexOutOfRangeException.
        /// </summary>
        public void SetData(string a)
        {
            var arr = a.Split('|');
            Data = new Money[DataSize];
            for (int i = 0; i < arr.Length; i++)
            {
                Data[i] = new Money();
                Data[i].SetData(arr[i]);
            }
        }

        #region Operator

        /// <summary>
        /// Both &lt;= and &lt; are defined by swapping operands and calling &gt;= and &gt;.
        /// </summary>
        public static bool operator <=(TotalMoney a, TotalMoney b)
        {
            return b >= a;
        }

        /// <summary>
        /// True when every component of a is at least the matching component of b.
        /// </summary>
        public static bool operator >=(TotalMoney a, TotalMoney b)
        {
            if (a > b)
                return true;
            for (int i = 0; i < DataSize; i++)
            {
                if (!(a.Data[i] >= b.Data[i]))
                    return false;
            }
            return true;
        }

        public static bool operator <(TotalMoney a, TotalMoney b)
        {
            return b > a;
        }

        /// <summary>
        /// Requires every component to be strictly greater. If a is greater in one component and
        /// smaller in another, neither a &gt; b nor a &lt; b holds.
        /// </summary>
        public static bool operator >(TotalMoney a, TotalMoney b)
        {
            for (int i = 0; i < DataSize; i++)
            {
                if (!(a.Data[i] > b.Data[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Scales each component by b.
        /// </summary>
        public static TotalMoney operator *(TotalMoney a, float b)
        {
            TotalMoney c = new TotalMoney();
            for (int i = 0; i < DataSize; i++)
            {
                c.Data[i] = a.Data[i] * b;
            }
            return c;
        }

        public static TotalMoney operator +(TotalMoney a, TotalMoney b)
        {
            TotalMoney c = new TotalMoney();
            for (int i = 0; i < DataSize; i++)
            {
                c.Data[i] = a.Data[i] + b.Data[i];
            }
            return c;
        }

        /// <summary>
        /// Subtracts component by component; how a negative result behaves is left to Money's own
        /// operator.
        /// </summary>
        public static TotalMoney operator -(TotalMoney a, TotalMoney b)
        {
            TotalMoney c = new TotalMoney();
            for (int i = 0; i < DataSize; i++)
            {
                c.Data[i] = a.Data[i] - b.Data[i];
            }
            return c;
        }
        #endregion
    }
}
