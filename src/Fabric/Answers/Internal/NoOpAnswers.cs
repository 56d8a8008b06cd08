/*
 * Takes the place of the Answers logger on platforms other than Android and Apple, accepting the
 * same kinds of event calls and discarding them. Creating an instance writes one line to the Unity
 * console. After that, every logging method has an empty body, so none reads, checks or keeps its
 * arguments, and nothing is shared between calls. Null names, null attribute dictionaries and
 * unset nullable values are all accepted without effect, and calls may come in any order.
 */
using System.Collections.Generic;
using Fabric.Answers.Internal;
using UnityEngine;

namespace Fabric.Answers.Internal
{
    class NoOpAnswers
    {
        /// <summary>
        /// The message is logged on each construction, so creating several instances prints it
        /// several times.
        /// </summary>
        public NoOpAnswers()
        {
            Debug.Log("Answers will no-op because it was initialized for a non-Android, non-Apple platform.");
        }

        /// <summary>
        /// Measured signature: an event name, an optional numeric value and an optional success
        /// flag. The value is never range-checked, so NaN or negative numbers pass silently.
        /// </summary>
        public void LogMeasuredEvent(string eventName, double? value, bool? success, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// Flag signature: a method string and an optional success flag. Both are dropped,
        /// including a null flag.
        /// </summary>
        public void LogFlagEvent(string method, bool? success, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// Indexed signature: an optional integer index plus three content strings. A null or
        /// negative index is ignored like any other value.
        /// </summary>
        public void LogIndexedEvent(int? index, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// Tagged signature: name, type and id strings for a piece of content, none of which need
        /// to be non-empty here.
        /// </summary>
        public void LogTaggedEvent(string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogTaggedEventTwo(string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// Simple signature: one string plus attributes. The attribute dictionary is not
        /// enumerated, so passing null causes no exception.
        /// </summary>
        public void LogSimpleEvent(string eventName, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventTwo(string levelName, Dictionary<string, object> customAttributes)
        { }

        public void LogFlagEventTwo(string method, bool? success, Dictionary<string, object> customAttributes)
        { }

        public void LogTaggedEventThree(string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventThree(string levelName, Dictionary<string, object> customAttributes)
        { }

        public void LogIndexedEventTwo(int? index, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogIndexedEventThree(int? index, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// Priced signature: a nullable decimal price, currency text and a nullable item count. No
        /// currency format or positive count is required.
        /// </summary>
        public void LogPricedEvent(decimal? price, string currency, int? itemCount, Dictionary<string, object> customAttributes)
        { }

        public void LogFlagEventThree(string method, bool? success, Dictionary<string, object> customAttributes)
        { }

        public void LogTaggedEventFour(string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// The detailed priced signature adds item name, type and id strings to the total price and
        /// currency, and all of them are discarded.
        /// </summary>
        public void LogPricedDetailedEvent(decimal? totalPrice, string currency, string itemName, string itemType, string itemId, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// Any of the numbered Simple variants can be called with the same argument, since each
        /// takes one string and the attribute map and ignores both.
        /// </summary>
        public void LogSimpleEventFour(string eventName, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventFive(string query, Dictionary<string, object> customAttributes)
        { }

        public void LogFlagEventFour(string method, bool? success, Dictionary<string, object> customAttributes)
        { }

        public void LogIndexedEventFour(int? index, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogMeasuredEventTwo(string eventName, double? value, bool? success, Dictionary<string, object> customAttributes)
        { }

        public void LogMeasuredEventThree(string eventName, double? value, bool? success, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventSix(string query, Dictionary<string, object> customAttributes)
        { }

        public void LogFlagEventFive(string method, bool? success, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventSeven(string eventName, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventEight(string method, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// Matches LogPricedEvent parameter for parameter. A decimal price with many fractional
        /// digits is not rounded because it is never read.
        /// </summary>
        public void LogPricedEventTwo(decimal? price, string currency, int? itemCount, Dictionary<string, object> customAttributes)
        { }

        public void LogIndexedEventFive(int? index, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogFlagEventSix(string method, bool? success, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// Quad signature: a method string together with the three content strings.
        /// </summary>
        public void LogQuadEvent(string method, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogTaggedEventFive(string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// Purchase signature: price, currency, success flag, and item name, type and id, seven
        /// parameters in all, none of them used.
        /// </summary>
        public void LogPurchaseEvent(decimal? itemPrice, string currency, bool? success, string itemName, string itemType, string itemId, Dictionary<string, object> customAttributes)
        { }

        public void LogIndexedEventSix(int? index, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogPurchaseEventTwo(decimal? itemPrice, string currency, bool? success, string itemName, string itemType, string itemId, Dictionary<string, object> customAttributes)
        { }

        public void LogPurchaseEventThree(decimal? itemPrice, string currency, bool? success, string itemName, string itemType, string itemId, Dictionary<string, object> customAttributes)
        { }

        public void LogQuadEventTwo(string method, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventNine(string levelName, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// Like the other Quad variants, this returns immediately, and because the method is void a
        /// caller gets no sign of whether anything was recorded.
        /// </summary>
        public void LogQuadEventThree(string method, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventTen(string eventName, Dictionary<string, object> customAttributes)
        { }

        public void LogPricedDetailedEventTwo(decimal? totalPrice, string currency, string itemName, string itemType, string itemId, Dictionary<string, object> customAttributes)
        { }

        public void LogQuadEventFour(string method, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogFlagEventSeven(string method, bool? success, Dictionary<string, object> customAttributes)
        { }

        public void LogMeasuredEventFour(string eventName, double? value, bool? success, Dictionary<string, object> customAttributes)
        { }

        public void LogPricedEventThree(decimal? price, string currency, int? itemCount, Dictionary<string, object> customAttributes)
        { }

        public void LogTaggedEventSix(string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventEleven(string method, Dictionary<string, object> customAttributes)
        { }

        public void LogPricedDetailedEventThree(decimal? totalPrice, string currency, string itemName, string itemType, string itemId, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// The Indexed variants are numbered up to Eight but declared out of order, and the
        /// declaration order has no effect on behavior.
        /// </summary>
        public void LogIndexedEventEight(int? index, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventTwelve(string levelName, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventThirteen(string query, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventFourteen(string query, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventFifteen(string query, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventSixteen(string eventName, Dictionary<string, object> customAttributes)
        { }

        public void LogIndexedEventSeven(int? index, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventSeventeen(string method, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventEighteen(string method, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// Measured variants accept double values of any magnitude, including infinity, with no
        /// effect.
        /// </summary>
        public void LogMeasuredEventFive(string eventName, double? value, bool? success, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventNineteen(string method, Dictionary<string, object> customAttributes)
        { }

        public void LogMeasuredEventSix(string eventName, double? value, bool? success, Dictionary<string, object> customAttributes)
        { }

        public void LogPricedEventFour(decimal? price, string currency, int? itemCount, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// LogQuadEventFive and LogQuadEventSix take identical parameters and have the same empty
        /// body.
        /// </summary>
        public void LogQuadEventFive(string method, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogQuadEventSix(string method, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        public void LogSimpleEventTwenty(string eventName, Dictionary<string, object> customAttributes)
        { }

        public void LogMeasuredEventSeven(string eventName, double? value, bool? success, Dictionary<string, object> customAttributes)
        { }

        public void LogMeasuredEventEight(string eventName, double? value, bool? success, Dictionary<string, object> customAttributes)
        { }

        public void LogQuadEventSeven(string method, string contentName, string contentType, string contentId, Dictionary<string, object> customAttributes)
        { }

        /// <summary>
        /// The last Flag variant. Like all the others it leaves customAttributes untouched, so the
        /// caller's dictionary can be reused or changed after the call.
        /// </summary>
        public void LogFlagEventEight(string method, bool? success, Dictionary<string, object> customAttributes)
        { }
    }
}
