// Stand-in for react-native-windows: colour, spacing and radius helpers of the view managers.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ReactNative.UIManager
{
    public static class ColorHelpers
    {
        /// <summary>Reads a React colour, 0xAARRGGBB.</summary>
        public static Color Parse(uint value) =>
            Color.FromArgb((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
    }

    /// <summary>Edge values by slot: 0 left, 1 top, 2 right, 3 bottom, 8 all; a set edge wins over all.</summary>
    public class ThicknessManager
    {
        private readonly double?[] values = new double?[9];

        public void Set(int index, double? value) => values[index] = value;

        private double Get(int index) => values[index] ?? values[8] ?? 0;

        public Thickness AsThickness() => new Thickness(Get(0), Get(1), Get(2), Get(3));
    }

    /// <summary>Corner values by slot: 0 bottom left, 1 top left, 2 top right, 3 bottom right, 8 all; a set corner wins over all.</summary>
    public class CornerRadiusManager
    {
        private readonly double?[] values = new double?[9];

        public void Set(int index, double? value) => values[index] = value;

        private double Get(int index) => values[index] ?? values[8] ?? 0;

        public CornerRadius AsCornerRadius() => new CornerRadius(Get(1), Get(2), Get(3), Get(0));
    }

    /// <summary>Per-view values, keyed by the view instance.</summary>
    public class ViewKeyedDictionary<TKey, TValue> where TKey : DependencyObject
    {
        private readonly Dictionary<TKey, TValue> inner = new Dictionary<TKey, TValue>();

        public bool TryGetValue(TKey key, out TValue value) => inner.TryGetValue(key, out value);

        public void AddOrUpdate(TKey key, TValue value) => inner[key] = value;

        public bool Remove(TKey key) => inner.Remove(key);

        public TValue this[TKey key]
        {
            get => inner[key];
            set => inner[key] = value;
        }
    }
}
