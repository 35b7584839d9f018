/*
 * Declares a contract whose implementers expose a readable, writable integer Index.
 */
using UnityEngine;




public interface IReuseCellData{
    int Index{get;set;}
}
