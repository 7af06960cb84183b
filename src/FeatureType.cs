using System;

/// <summary>
/// Types of world features building as part of world generation sequence.
/// </summary>
[Serializable]
public enum FeatureType
{
    /// <summary>
    /// Order defines the numeric values; reordering changes any serialized data.
    /// </summary>
    Mountains,
    Hills,
    Plateaus
}
