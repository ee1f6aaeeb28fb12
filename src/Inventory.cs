/*
 * Holds the item and clue flags in a lazily created singleton that lives outside any scene. dapat,
 * dapatClue1 and dapatClue2 set a flag, and pakai clears an item. The stat properties return the
 * live arrays, so writes through them change the stored state.
 */
using UnityEngine;
using UnityEngine.UI;
public class Inventory
{

    private static Inventory Instance;
    private bool[] clue1;
    private bool[] clue2;
    private bool[] barang;
    
    public static Inventory instance
    {
        get
        {
            if (Instance == null)
            {
                Instance = new Inventory();
                // reset sizes the arrays to four item flags and three flags per clue set, all
                // false. Indexes outside those ranges throw IndexOutOfRangeException.
                Instance.reset();
            }
            return Instance;
        }
    }

    public void reset()
    {
        barang = new bool[4];
        clue1 = new bool[3];
        clue2 = new bool[3];
    }

    public void dapat(int i)
    {
        barang[i] = true;
    }
    public void dapatClue1(int i)
    {
        clue1[i] = true;
    }
    public void dapatClue2(int i)
    {
        clue2[i] = true;
    }
    public void pakai(int i)
    {
        barang[i] = false;
    }

    public bool[] inventStat
    {
        get
        {
            return barang;
        }
    }
    public bool[] clue1Stat
    {
        get
        {
            return clue1;
        }
    }
    public bool[] clue2Stat
    {
        get
        {
            return clue2;
        }
    }
}
