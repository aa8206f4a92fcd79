namespace SeldaNix.AppUI.DTOs
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;
    using System.Collections.Generic;

    /// <summary>
    ///  One kind of live reaction and how many were sent.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class LiveReactionItem
    {
        public LiveReactionItem()
        {
        }

        public LiveReactionItem(LiveReactionType reaction, int count)
        {
            Reaction = reaction;
            Count = count;
        }

        public LiveReactionType Reaction { get; set; }

        public int Count { get; set; }
    }

    /// <summary>
    ///  The live reactions script code hands the widget and the live reaction panel (a JSON array of
    ///  <see cref="LiveReactionItem"/>).
    /// </summary>
    [Serializable]
    public class LiveReactionCollection : List<LiveReactionItem>
    {
    }
}
