/*
 * The library of card art looked up by card id (the book-of-life texture of each card), loaded
 * from Resources/CardLibraryAsset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardLibraryAsset : ScriptableObject
{
    [Serializable]
    public class Entry
    {
        public int id;
        public Texture2D bookOfLifeTexture;
    }

    public List<Entry> entries;

    public static CardLibraryAsset _instance;

    public static Entry GetByID(int id)
    {
        if (_instance == null)
            _instance = Resources.Load<CardLibraryAsset>("CardLibraryAsset");
        Entry entry = _instance != null ? _instance.entries.Find(e => e.id == id) : null;
        return entry ?? new Entry { id = id };
    }
}
