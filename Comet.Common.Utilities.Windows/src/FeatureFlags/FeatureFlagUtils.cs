using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Comet.Common.Contracts.Currency;
using Autodesk.Extensions;
using Autodesk.Common.Exceptions;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.ExtensionMethods;
using Newtonsoft.Json;
using System.Globalization;

namespace Comet.Common.Utilities.FeatureFlags
{
    /// <summary>
    /// Contains methods for processing feature flags.
    /// </summary>
    public static class FeatureFlagUtils
    {
        /// <summary>
        /// Looked up by name once per type load. If the method on IOverrideFeatureFlags is renamed,
        /// this becomes null and GetOverrideValue fails with a NullReferenceException.
        /// </summary>
        private static readonly MethodInfo _getFeatureFlagMethod = typeof(IOverrideFeatureFlags).GetMethod("GetFeatureFlag");
        private static readonly Type _internalKeyType = typeof(FeatureFlagConstants.InternalKey);
        /// <summary>
        /// This is built from every public property of IFeatureFlags when the type is first used.
        /// Every property name must have a matching public static string field in
        /// FeatureFlagConstants.InternalKey, or GetAllFlags throws.
        /// </summary>
        private static readonly Dictionary<string, PropertyInfo> _featureFlagNameToPropertyInfo = CreateFeatureFlagNameToPropertyInfoDictionary();

        public static string GetInternalFeatureFlagKey(string iFeatureFlagPropertyName)
        {
            // A field that is missing or is not a string comes back as null, and that turns into
            // an InvalidOperationException that names the property.
            return TryGetFeatureFlagConstantByReflection(_internalKeyType, iFeatureFlagPropertyName)
                ?? throw new InvalidOperationException("Missing Internal Feature Flag key: " + iFeatureFlagPropertyName);
        }

        /// <summary>
        /// The internal key is looked up first. If it is missing, the fallback looks up the same
        /// internal key again, so it throws instead of returning null.
        /// </summary>
        public static string GetLaunchDarklyFeatureFlagKey(string iFeatureFlagPropertyName)
        {
            // An internal feature flag can have the same key as its LaunchDarkly flag
            return TryGetFeatureFlagConstantByReflection(_internalKeyType, iFeatureFlagPropertyName)
                ?? GetInternalFeatureFlagKey(iFeatureFlagPropertyName);
        }

        private static string TryGetFeatureFlagConstantByReflection(Type type, string iFeatureFlagPropertyName)
        {
            // Only public static fields whose names match the property name exactly are found, so
            // the field name has to follow any property rename.
            FieldInfo fi = type.GetField(iFeatureFlagPropertyName, BindingFlags.Public | BindingFlags.Static);
            return fi?.GetValue(null) as string;
        }

        public static Dictionary<string, string> GetAllFlags(IFeatureFlags flags)
        {
            Check.IsNotNull(flags, nameof(flags));
            // The keys are internal flag keys, not property names. Two properties that map to the
            // same key make ToDictionary throw ArgumentException.
            return _featureFlagNameToPropertyInfo.ToDictionary(
                kvp => GetInternalFeatureFlagKey(kvp.Key),
                kvp => ConvertFeatureFlagObjectToString(kvp.Value.GetValue(flags)), StringComparer.InvariantCulture);
        }

        /// <summary>
        /// Unlike the analytics converter, this uses the current culture. A bool becomes "True" or
        /// "False" rather than "T" or "F", and a null becomes "" rather than "N".
        /// </summary>
        private static string ConvertFeatureFlagObjectToString(object objectValue)
        {
            switch (objectValue)
            {
                case bool val:
                    return val.ToString(CultureInfo.CurrentCulture);
                case int val:
                    return val.ToString(CultureInfo.CurrentCulture);
                case IReadOnlyDictionary<string, IEnumerable<string>> val:
                    // need to convert this manually because the default ToString() will print just the class nake name
                    // e.g: System.Collections.Generic.ReadOnlyDictionary`2[System.String,System.Collections.Generic.IEnumerable`1[System.String]]
                    return ConvertLaunchDarklyJsonToString(val, CultureInfo.CurrentCulture);
                case Enum val:
                    // Developers can override IFeatureFlags iterface to return custom Enums that are used internally in the code base
                    return val.ToString();
                // Null must be tested as a case of its own. It matches none of the type patterns
                // above, and in default, objectValue.GetType() would throw.
                case null:
                    // Value is null and defaulting to empty value when this property should not show up in json
                    return "";
                default:
                    throw new InvalidOperationException("Unexpected feature flag property type: $" + objectValue.GetType().Name);
            }
        }

        public static IReadOnlyDictionary<string, string> GetAllValueTypeOverrideFlags(IOverrideFeatureFlags overrideFlags)
        {
            Check.IsNotNull(overrideFlags, nameof(overrideFlags));
            // Only value-type properties, including Nullable<T>, are queried. Dictionary-valued
            // flags are never reported as overrides.
            return _featureFlagNameToPropertyInfo.Where(kvp => kvp.Value.PropertyType.IsValueType)
                                            .Select(kvp => GetOverrideNameValuePairOrNull(overrideFlags, kvp.Key, kvp.Value.PropertyType))
                                            .WhereNotNull()
                                            .ToDictionary(kvp => kvp.name, kvp => ConvertFeatureFlagObjectToString(kvp.value), StringComparer.InvariantCulture);
        }

        private static (string name, object value)? GetOverrideNameValuePairOrNull(IOverrideFeatureFlags overrideFlags, string name, Type propertyType)
        {
            object overrideValue = GetOverrideValue(overrideFlags, name, propertyType);
            // A null override means "not overridden", and that property is left out of the result
            // completely.
            return overrideValue == null ? ((string name, object value)?)null : (name, overrideValue);
        }

        private static object GetOverrideValue(IOverrideFeatureFlags overrideFlags, string name, Type propertyType)
        {
            // An int? property is queried as GetFeatureFlag<int>, because the generic method is
            // closed over the underlying type.
            Type valueType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            // Invoke wraps any exception thrown by the override source in a
            // TargetInvocationException.
            return _getFeatureFlagMethod.MakeGenericMethod(valueType).Invoke(overrideFlags, new object[] { name });
        }

        internal static string Serialize(IFeatureFlags flags)
        {
            Check.IsNotNull(flags, nameof(flags));
            return JsonConvert.SerializeObject(flags);
        }

        /// <summary>
        /// An empty or whitespace-only input gives a fresh FeatureFlags instead of throwing, so a
        /// caller with no stored flags still gets an object. The JSON literal "null" deserializes
        /// to null, and that throws.
        /// </summary>
        public static IFeatureFlags Deserialize(string serializedFlags)
        {
            if (string.IsNullOrWhiteSpace(serializedFlags))
            {
                return new FeatureFlags();
            }
            FeatureFlags deserializedFlags = ExceptionUtils.GetNonNullOrThrow(JsonConvert.DeserializeObject<FeatureFlags>(serializedFlags), nameof(deserializedFlags), nameof(Deserialize));
            return deserializedFlags;
        }

        /// <summary>
        /// Converts the passed in LD json object to a string.
        /// </summary>
        /// <param name="json">
        /// An object that represents an LD variation indexed by segment key and then rule/percent rollout key. Each value is a Json array containing
        /// each bucket name that is to have the passed in feature flag enabled.
        /// </param>
        /// <param name="formatProvider">
        /// Determines the format of the string conversion. Typically <see cref="CultureInfo.CurrentCulture"/> is passed in as
        /// the parameter.
        /// </param>
        /// <returns>The variation as a string.</returns>
        public static string ConvertLaunchDarklyJsonToString(IReadOnlyDictionary<string, IEnumerable<string>> json, IFormatProvider formatProvider)
        {
            return JsonConvert.SerializeObject(json).ToString(formatProvider);
        }

        /// <summary>
        /// Creates additional instructions that include the serialized feature flags collection.
        /// </summary>
        /// <param name="flags">The flags.</param>
        /// <returns></returns>
        public static IDictionary<string, string> CreateAdditionalInstructions(IFeatureFlags flags)
        {
            var serializedFlags = Serialize(flags);
            // The key is matched case-insensitively, so "featureflagskey" finds the same entry.
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "FeatureFlagsKey", serializedFlags } };
        }

        private static Dictionary<string, PropertyInfo> CreateFeatureFlagNameToPropertyInfoDictionary()
        {
            // Only properties declared on IFeatureFlags itself are listed. GetProperties does not
            // walk inherited interfaces.
            return typeof(IFeatureFlags).GetProperties().ToDictionary(pi => pi.Name, StringComparer.InvariantCulture);
        }
    }
}
