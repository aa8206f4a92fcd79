/*
 * Layers a composition can hold; unlike its neighbours, it carries no string converter attribute.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    public enum CompositionLayerType
    {
        None = 0,
        PrimaryCamera = 1,
        SecondaryCamera = 2,
        Content = 3,
        Blank = 4
    }
}
