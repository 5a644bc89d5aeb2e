/*
 * Contract for a data table that returns a row object for a row string.
 */
using UnityEngine;

namespace GoogleFu
{
    public interface IGoogleFuDB
    {
        IGoogleFuRow GetGenRow(string in_rowString);
    }
}
