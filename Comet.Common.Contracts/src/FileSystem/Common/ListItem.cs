/*
 * One selectable list entry, made of a value that is required and non-empty and a description that
 * is stored as given and may be null or empty.
 */
using JetBrains.Annotations;
using System;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public sealed class ListItem
    {
        public string Value { get; }

        public string Description { get; }

        public ListItem(string value, string description)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("Value cannot be null or empty.", nameof(value));
            }

            Value = value;
            Description = description;
        }
    }
}
