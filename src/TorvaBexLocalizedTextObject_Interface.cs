/*
 * Contract for text objects that localize themselves, take a key and change font.
 */
using UnityEngine;

public interface TorvaBexLocalizedTextObject_Interface 
{
    void Localize();
    void SetKey(string key);
    void ChangeFont();
}
