/*
 * Two static array helpers: one copies one row of a 2D array, and the other shuffles 0 to n-1 by
 * swapping each slot with a random earlier or equal slot.
 */
using UnityEngine;

public class MathHelper
{
    public static T[] get2DArrayLine<T>(T[,] array, int line)
    {
        // One entry per column of the row.
        T[] result = new T[array.GetLength(1)];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = array[line, i];
        }
        return result;
    }

    /// <summary>
    /// 0 to n-1, each once, in random order.
    /// </summary>
    public static int[] getRandomNoRepeatNums(int n)
    {
        int[] nums = new int[n];
        for (int i = 0; i < n; i++)
        {
            nums[i] = i;
        }
        for (int i = n - 1; i > 0; i--)
        {
            // The upper bound of the int Range is exclusive, so j runs from 0 to i.
            int j = Random.Range(0, i + 1);
            int temp = nums[i];
            nums[i] = nums[j];
            nums[j] = temp;
        }
        return nums;
    }
}
