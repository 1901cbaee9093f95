/*
 * Mirrors the settable properties of System.Globalization.NumberFormatInfo as public fields that
 * Unity's serializer and JsonUtility can store. It offers implicit conversions in both directions
 * and JSON round-tripping through ToString and Parse. CurrencyFormatData converts each culture's
 * NumberFormat into this type when it builds its asset, and converts back when a price is
 * formatted. ISOCurrencySymbol is the one field with no NumberFormatInfo counterpart: conversion
 * from NumberFormatInfo leaves it null, and conversion to NumberFormatInfo ignores it.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace TelraTia.InAppPurchasing.Currency
{

    [Serializable]
    public class SerializableNumberFormatInfo
    {
        // currency
        [SerializeField]
        public int CurrencyDecimalDigits;

        [SerializeField]
        public string CurrencyDecimalSeparator;

        [SerializeField]
        public string CurrencyGroupSeparator;

        /// <summary>
        /// Each entry gives the number of digits per group, counting leftward from the decimal
        /// point, with the last entry repeating. With a comma separator, {3} formats 1234567 as
        /// 1,234,567 and {3,2} formats it as 12,34,567.
        /// </summary>
        [SerializeField]
        public int[] CurrencyGroupSizes;

        [SerializeField]
        public int CurrencyNegativePattern;

        /// <summary>
        /// Selects where the symbol and any space go: pattern 0 puts the symbol directly before the
        /// number, and pattern 3 puts it after the number with a space.
        /// </summary>
        [SerializeField]
        public int CurrencyPositivePattern;

        /// <summary>
        /// Every string and array field must be non-null before converting to NumberFormatInfo,
        /// because its setters throw ArgumentNullException on null. A default-constructed instance
        /// therefore cannot be converted.
        /// </summary>
        [SerializeField]
        public string CurrencySymbol;

        // other

        [SerializeField]
        public string NaNSymbol;

        [SerializeField]
        public string NegativeInfinitySymbol;

        [SerializeField]
        public string NegativeSign;

        // number

        [SerializeField]
        public int NumberDecimalDigits;

        [SerializeField]
        public string NumberDecimalSeparator;

        [SerializeField]
        public string NumberGroupSeparator;

        /// <summary>
        /// Follows the same grouping rule as CurrencyGroupSizes, but applies to the N format rather
        /// than the currency format.
        /// </summary>
        [SerializeField]
        public int[] NumberGroupSizes;

        [SerializeField]
        public int NumberNegativePattern;

        // percent

        [SerializeField]
        public int PercentDecimalDigits;

        [SerializeField]
        public string PercentDecimalSeparator;

        [SerializeField]
        public string PercentGroupSeparator;

        [SerializeField]
        public int[] PercentGroupSizes;

        [SerializeField]
        public int PercentNegativePattern;

        [SerializeField]
        public int PercentPositivePattern;

        [SerializeField]
        public string PercentSymbol;

        [SerializeField]
        public string PerMilleSymbol;

        [SerializeField]
        public string PositiveInfinitySymbol;

        [SerializeField]
        public string PositiveSign;

        /// <summary>
        /// Filled separately by CurrencyFormatData from the culture's region, not by either
        /// conversion.
        /// </summary>
        [SerializeField]
        public string ISOCurrencySymbol;

        public static implicit operator NumberFormatInfo(SerializableNumberFormatInfo formatInfo)
        {
            // The new NumberFormatInfo is writable, which GetFormattedPrice relies on when it
            // changes separators and symbols. A null argument throws NullReferenceException here.
            return new NumberFormatInfo()
            {
                CurrencyDecimalDigits = formatInfo.CurrencyDecimalDigits,
                CurrencyDecimalSeparator = formatInfo.CurrencyDecimalSeparator,
                CurrencyGroupSeparator = formatInfo.CurrencyGroupSeparator,
                CurrencyGroupSizes = formatInfo.CurrencyGroupSizes,
                CurrencyNegativePattern = formatInfo.CurrencyNegativePattern,
                CurrencyPositivePattern = formatInfo.CurrencyPositivePattern,
                CurrencySymbol = formatInfo.CurrencySymbol,
                NaNSymbol = formatInfo.NaNSymbol,
                NegativeInfinitySymbol = formatInfo.NegativeInfinitySymbol,
                NegativeSign = formatInfo.NegativeSign,
                NumberDecimalDigits = formatInfo.NumberDecimalDigits,
                NumberDecimalSeparator = formatInfo.NumberDecimalSeparator,
                NumberGroupSeparator = formatInfo.NumberGroupSeparator,
                NumberGroupSizes = formatInfo.NumberGroupSizes,
                NumberNegativePattern = formatInfo.NumberNegativePattern,
                PercentDecimalDigits = formatInfo.PercentDecimalDigits,
                PercentDecimalSeparator = formatInfo.PercentDecimalSeparator,
                PercentGroupSeparator = formatInfo.PercentGroupSeparator,
                PercentGroupSizes = formatInfo.PercentGroupSizes,
                PercentNegativePattern = formatInfo.PercentNegativePattern,
                PercentPositivePattern = formatInfo.PercentPositivePattern,
                PercentSymbol = formatInfo.PercentSymbol,
                PerMilleSymbol = formatInfo.PerMilleSymbol,
                PositiveInfinitySymbol = formatInfo.PositiveInfinitySymbol,
                PositiveSign = formatInfo.PositiveSign
            };
        }

        public static implicit operator SerializableNumberFormatInfo(NumberFormatInfo formatInfo)
        {
            // Reads values through the public getters, so converting a read-only culture's
            // NumberFormat still yields an editable object, with ISOCurrencySymbol left null.
            return new SerializableNumberFormatInfo()
            {
                CurrencyDecimalDigits = formatInfo.CurrencyDecimalDigits,
                CurrencyDecimalSeparator = formatInfo.CurrencyDecimalSeparator,
                CurrencyGroupSeparator = formatInfo.CurrencyGroupSeparator,
                CurrencyGroupSizes = formatInfo.CurrencyGroupSizes,
                CurrencyNegativePattern = formatInfo.CurrencyNegativePattern,
                CurrencyPositivePattern = formatInfo.CurrencyPositivePattern,
                CurrencySymbol = formatInfo.CurrencySymbol,
                NaNSymbol = formatInfo.NaNSymbol,
                NegativeInfinitySymbol = formatInfo.NegativeInfinitySymbol,
                NegativeSign = formatInfo.NegativeSign,
                NumberDecimalDigits = formatInfo.NumberDecimalDigits,
                NumberDecimalSeparator = formatInfo.NumberDecimalSeparator,
                NumberGroupSeparator = formatInfo.NumberGroupSeparator,
                NumberGroupSizes = formatInfo.NumberGroupSizes,
                NumberNegativePattern = formatInfo.NumberNegativePattern,
                PercentDecimalDigits = formatInfo.PercentDecimalDigits,
                PercentDecimalSeparator = formatInfo.PercentDecimalSeparator,
                PercentGroupSeparator = formatInfo.PercentGroupSeparator,
                PercentGroupSizes = formatInfo.PercentGroupSizes,
                PercentNegativePattern = formatInfo.PercentNegativePattern,
                PercentPositivePattern = formatInfo.PercentPositivePattern,
                PercentSymbol = formatInfo.PercentSymbol,
                PerMilleSymbol = formatInfo.PerMilleSymbol,
                PositiveInfinitySymbol = formatInfo.PositiveInfinitySymbol,
                PositiveSign = formatInfo.PositiveSign
            };
        }

        public override string ToString()
        {
            // Produces pretty-printed JSON of the public fields, which Parse reads back into a new
            // instance.
            return JsonUtility.ToJson(this, true);
        }

        public static SerializableNumberFormatInfo Parse(string json)
        {
            return JsonUtility.FromJson<SerializableNumberFormatInfo>(json);
        }
    }

}
