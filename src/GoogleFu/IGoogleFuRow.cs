/*
 * Contract for a row that returns string data for a column identifier.
 */
using UnityEngine;

namespace GoogleFu
{
    public interface IGoogleFuRow
    {
        string GetStringData(string in_colID);
    }
}
