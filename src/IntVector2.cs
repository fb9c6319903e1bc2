using UnityEngine;

/// <summary>
/// Целочислвенный вектор для хранения значения миссии.
/// </summary>
[System.Serializable]
public struct IntVector2 {
    /// <summary>
    /// Public fields on a struct, so copies are independent and changing one does not affect the
    /// other.
    /// </summary>
    public int x;
    public int y;
    /// <summary>
    /// конструктор класса.
    /// </summary>
    public IntVector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
    /// <summary>
    /// Преобразование к строковом виде (для дебага).
    /// </summary>
    public override string ToString()
    {
        return "x = "+x+", y = "+y;
    }
    /// <summary>
    /// Сравнение векторов.
    /// </summary>
    public bool isEqual(IntVector2 vector)
    {
        // Compares the values field by field; Equals and == are not overridden.
        return x == vector.x && y == vector.y;
    }
}
