/*
 * Wraps an add-in failure as an expected exception and, when the inner exception's Data carries
 * both the source and code keys, copies those values, an optional auto-retry flag, the help link
 * and selected HTTP strings onto the wrapper. The copied values are also exposed as string pairs
 * in CustomProperties. Source, code and the retry flag round-trip through GetObjectData and the
 * serialization constructor; CustomProperties is not written there. Retry, interval, severity and
 * analytics message return fixed values whatever the input.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Comet.Common.Contracts.Interfaces;

namespace Comet.Common.Contracts.Currency
{
    [Serializable]
    public class ExpectedAddInException<T> : AddInException<T>, IExpectedException
    {
        /// <summary>
        /// Null unless the full constructor found an expected inner exception.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> CustomProperties { get; set; }

        public const string SourceKey = "ExpectedException.Source";
        public const string CodeKey = "ExpectedException.Code";

        /// <summary>
        /// Private, unlike SourceKey and CodeKey, yet still read from the inner exception's Data.
        /// </summary>
        private const string AllowAutoRetryKey = "ExpectedException.AllowAutoRetry";

        /// <summary>
        /// Optional Data keys copied into CustomProperties only when their value is a string.
        /// </summary>
        private readonly string[] _availableCustomProperties =
        {
            "HttpExpectedException.HttpRequest",
            "HttpExpectedException.HttpResponse"
        };

        public ExpectedAddInException() { }

        public ExpectedAddInException(string message) : base(message) { }

        public ExpectedAddInException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public ExpectedAddInException(
            T addIn,
            string addInName,
            Guid addInId,
            bool isAuthenticationError,
            bool userCancelledAuthentication,
            Exception innerException)
            : base(addIn, addInName, addInId, isAuthenticationError,
                userCancelledAuthentication, innerException)
        {
            // Requires both SourceKey and CodeKey in Data; otherwise the wrapper keeps null source
            // and code and a false auto-retry flag.
            if (IsExpectedException(innerException))
            {
                // The as casts leave ErrorSource or ErrorCode null when the stored value is not a
                // string.
                ErrorSource = innerException.Data[SourceKey] as string;
                ErrorCode = innerException.Data[CodeKey] as string;

                // The flag is taken only when present and boxed as a bool; any other type leaves
                // ErrorAllowAutoRetry false.
                if (innerException.Data.Contains(AllowAutoRetryKey) &&
                    innerException.Data[AllowAutoRetryKey] is bool allowAutoRetry)
                {
                    ErrorAllowAutoRetry = allowAutoRetry;
                }

                HelpLink = innerException.HelpLink;

                // The first three pairs are always added; the retry flag becomes True or False
                // through the invariant culture.
                var customProperties = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>(SourceKey, ErrorSource),
                    new KeyValuePair<string, string>(CodeKey, ErrorCode),
                    new KeyValuePair<string, string>(AllowAutoRetryKey,
                        ErrorAllowAutoRetry.ToString(CultureInfo.InvariantCulture))
                };

                // Each HTTP key adds a pair only when its value is a string, so an absent key adds
                // nothing.
                foreach (var property in _availableCustomProperties)
                {
                    if (innerException.Data[property] is string propertyValue)
                    {
                        customProperties.Add(new KeyValuePair<string, string>(property, propertyValue));
                    }
                }

                CustomProperties = customProperties;
            }
        }

        public ExpectedAddInException(
            T addIn,
            string addInName,
            Guid addInId,
            Exception ex)
            : this(addIn, addInName, addInId, false, false, ex) { }

        #region - Serializable Exception Members -

        /// <summary>
        /// Reads back the three values GetObjectData wrote under their property names.
        /// </summary>
        protected ExpectedAddInException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            ErrorSource = info.GetString(nameof(ErrorSource));
            ErrorCode = info.GetString(nameof(ErrorCode));
            ErrorAllowAutoRetry = info.GetBoolean(nameof(ErrorAllowAutoRetry));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(ErrorSource), ErrorSource, typeof(string));
            info.AddValue(nameof(ErrorCode), ErrorCode, typeof(string));
            info.AddValue(nameof(ErrorAllowAutoRetry), ErrorAllowAutoRetry, typeof(bool));
        }

        #endregion - Serializable Exception Members -

        #region - IExpectedException Members -

        public string ErrorSource { get; set; }

        public string ErrorCode { get; set; }

        public bool ErrorAllowAutoRetry { get; set; }

        public string AnalyticsMessage { get { return ""; } }

        public RetryOption Retry { get { return RetryOption.None; } }

        public RetryInterval RetryInterval { get { return RetryInterval.Normal; } }

        public SeverityLevel SeverityLevel { get { return SeverityLevel.Warning; } }

        /// <summary>
        /// Static so any exception can be tested before wrapping; one key alone does not qualify.
        /// </summary>
        public static bool IsExpectedException(Exception exception)
        {
            return exception.Data.Contains(SourceKey) &&
                   exception.Data.Contains(CodeKey);
        }

        #endregion - IExpectedException Members -
    }
}
