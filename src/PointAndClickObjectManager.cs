/*
 * Declares an empty manager component and two serializable data types. Money stores forty float
 * amounts in the fields M_0 to M_39. It exposes them as a copied array through Arr, which every
 * other member reads and writes. It supports enumeration and a text form that SetData can read
 * back. It also supports slot-by-slot comparison, and slot-by-slot arithmetic that always builds a
 * new Money. ObjectData pairs a type and an index, both starting at -1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class PointAndClickObjectManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
[System.Serializable]
public class Money:IEnumerable,IEnumerator
{
    public float M_0, M_1, M_2, M_3, M_4, M_5, M_6, M_7, M_8, M_9
    , M_10, M_11, M_12, M_13, M_14, M_15, M_16, M_17, M_18, M_19
    , M_20, M_21, M_22, M_23, M_24, M_25, M_26, M_27, M_28, M_29
    , M_30, M_31, M_32, M_33, M_34, M_35, M_36, M_37, M_38, M_39;
    /// <summary>
    /// Each get builds a fresh array, so writing into it leaves the fields unchanged. Changes stick
    /// only when assigned back through set, which needs at least 40 elements.
    /// </summary>
    public float[] Arr
    {
        get
        {
            return new float[]
            {
                M_0, M_1, M_2, M_3, M_4, M_5, M_6, M_7, M_8, M_9
            , M_10, M_11, M_12, M_13, M_14, M_15, M_16, M_17, M_18, M_19
            , M_20, M_21, M_22, M_23, M_24, M_25, M_26, M_27, M_28, M_29
            , M_30, M_31, M_32, M_33, M_34, M_35, M_36, M_37, M_38, M_39
            };
        }
        set
        {
            M_0 = value[0];
            M_1 = value[1];
            M_2 = value[2];
            M_3 = value[3];
            M_4 = value[4];
            M_5 = value[5];
            M_6 = value[6];
            M_7 = value[7];
            M_8 = value[8];
            M_9 = value[9];
            M_10 = value[10];
            M_11 = value[11];
            M_12 = value[12];
            M_13 = value[13];
            M_14 = value[14];
            M_15 = value[15];
            M_16 = value[16];
            M_17 = value[17];
            M_18 = value[18];
            M_19 = value[19];
            M_20 = value[20];
            M_21 = value[21];
            M_22 = value[22];
            M_23 = value[23];
            M_24 = value[24];
            M_25 = value[25];
            M_26 = value[26];
            M_27 = value[27];
            M_28 = value[28];
            M_29 = value[29];
            M_30 = value[30];
            M_31 = value[31];
            M_32 = value[32];
            M_33 = value[33];
            M_34 = value[34];
            M_35 = value[35];
            M_36 = value[36];
            M_37 = value[37];
            M_38 = value[38];
            M_39 = value[39];
        }
    }
    /// <summary>
    /// Reads the slot that MoveNext has reached. Before the first MoveNext the position is -1, and
    /// the array access throws.
    /// </summary>
    public object Current
    {
        get
        {
            return Arr[position];
        }
    }
    int position = -1;
    /// <summary>
    /// Steps through slots 0 to 39. After the last one it resets to -1 and returns false, so the
    /// same object can be walked again.
    /// </summary>
    public bool MoveNext()
    {
        if (position == Arr.Length-1)
        {
            Reset();
            return false;
        }
        position++;
        return (position < Arr.Length);
    }
    public void Reset()
    {
        position = -1;
    }

    /// <summary>
    /// Iterator used by foreach; it keeps its own index and ignores position.
    /// </summary>
    public IEnumerator GetEnumerator()
    {
        for (int i = 0; i < Arr.Length; i++)
        {
            yield return Arr[i];
        }
    }
    /// <summary>
    /// Joins entries with no separator. For example, amounts 5 and 2.5 in slots 0 and 1 give
    /// M_0_5M_1_2.5, followed by M_i_0 for each remaining slot.
    /// </summary>
    public override string ToString()
    {
        string text = "";
        int index = 0;
        foreach(float M in this)
        {
            text += "M_"+index+"_"+M;
            index++;
        }
        return text;
    }
    
    /// <summary>
    /// Parses text in the ToString form into this object's slots, and slots not named in the text
    /// become 0. Returns this object.
    /// </summary>
    public Money SetData(string text)
    {
        float[] GetNumber(string text)
        {
            float[] tempV = new float[Arr.Length];
            // Splitting on M leaves pieces such as _1_2.5. The digits between the first character
            // and the last underscore give the slot, and those after it give the amount, so that
            // piece sets slot 1 to 2.5.
            string[] StrArr = text.Split('M');
            for(int i=0;i<StrArr.Length;i++){
              int tIndex = StrArr[i].LastIndexOf('_');
              if(tIndex>0 && tIndex+1<StrArr[i].Length){
                string tempIndex = "";
                for(int t = tIndex-1; t>0; t--) tempIndex= StrArr[i][t]+tempIndex;
                // int.Parse and float.Parse throw on text that is not a number, and a slot of 40
                // or more throws when stored.
                int index = int.Parse(tempIndex);

                string tempValue = "";
                for(int t = tIndex+1; t<StrArr[i].Length; t++) tempValue += StrArr[i][t];
                float value = float.Parse(tempValue);

                tempV[index] = value;
              }
            }
            return tempV;
        }

        Arr = GetNumber(text);
        return this;
    }
    public static bool operator <=(Money a, Money b){
    return (b>=a);
    }
    /// <summary>
    /// True when every slot of a is at least the matching slot of b.
    /// </summary>
    public static bool operator >=(Money a, Money b){
        bool bI = a>b;
        if(bI) return bI;
        bI = true;
        
        for(int i=0;i<a.Arr.Length;i++){
          if(a.Arr[i]<b.Arr[i]){
            bI = false;
            return bI;
          }
        }
        return bI;
    }
    public static bool operator <(Money a, Money b){
    return (b>a);
    }
    /// <summary>
    /// True only when every slot of a is strictly greater. A single equal slot, such as two zero
    /// slots, makes it false.
    /// </summary>
    public static bool operator >(Money a, Money b){
        bool isBigger = true;

        for(int i=0;i<a.Arr.Length;i++){
          if(a.Arr[i]<b.Arr[i]){
            isBigger = false;
            break;
          }else
          if(a.Arr[i]==b.Arr[i]){
            isBigger = false;
            break;
          }
        }
        return isBigger;
    }
    /// <summary>
    /// Each slot is computed on its own, here and in + and -, and the operands are left unchanged.
    /// </summary>
    public static Money operator *(Money a, float b)
    {
        Money C = new Money();
        float[] value = C.Arr;
        for (int i = 0; i < C.Arr.Length; i++)
        {
            value[i] = a.Arr[i] * b;
        }
        C.Arr = value;
        return C;
    }
    public static Money operator +(Money a, Money b)
    {
        Money C = new Money();
        float[] value = C.Arr;
        for (int i = 0; i < C.Arr.Length; i++)
        {
            value[i] = a.Arr[i] + b.Arr[i];
        }
        C.Arr = value;
        return C;
    }
    public static Money operator -(Money a, Money b)
    {
        Money C = new Money();
        float[] value = C.Arr;
        for (int i = 0; i < C.Arr.Length; i++)
        {
            value[i] = a.Arr[i] - b.Arr[i];
        }
        C.Arr = value;
        return C;
    }

}

[System.Serializable]
public class ObjectData
{
    public int ObjectType=-1;
    public int ObjectIndex=-1;
}
