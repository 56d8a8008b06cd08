/*
 * Converts collections to and from list-shaped serialized data by reflection. Serializing walks
 * the collection, serializes each item as the collection's element type and skips items that fail;
 * a Stack's list is reversed. Deserializing needs array data; with an indexer it overwrites
 * existing slots by position, otherwise it clears the collection and appends through Add, Push or
 * Enqueue. The element type comes from an array's element type or the IEnumerable<T> argument,
 * falling back to object.
 */
using FullSerializer.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace FullSerializer.Internal {
    public class CollectionConverter : ConverterBase {
        private bool IsStack(Type type) {
            return ReflectionUtility.Resolve(type).IsGenericType && ReflectionUtility.Resolve(type).GetGenericTypeDefinition () == typeof (Stack<>);
        }

        public override ProcessResult DeserializeIndexedList(SerializedData data, ref object instance, Type storageType) {
            IEnumerable collection = (IEnumerable)instance;
            ProcessResult result = ProcessResult.Success;
            // Non-array data stops here; the result carries the CheckType failure.
            ProcessResult itemResult = result = ProcessResult.Merge(result, CheckType(data, DataKind.Array));
            if (itemResult.Failed) {
                return result;
            }

            Type elementType = GetElementType(storageType);
            MethodInfo addMethod = GetAddMethod(storageType);
            MethodInfo getItem = ReflectionUtility.GetFlattenedMethod(storageType, "get_Item");
            MethodInfo setItem = ReflectionUtility.GetFlattenedMethod(storageType, "set_Item");
            // Without a setter, slots can't be overwritten, so the collection is emptied first and
            // every item is appended. Clearing before the next call means the size read there is
            // then zero wherever a Count exists.
            if (setItem == null) {
                TryClear(storageType, collection);
            }
            int existingSize = TryGetExistingSize(storageType, collection);

            List<SerializedData> items = data.AsList;
            for (int i = 0; i < items.Count; ++i) {
                SerializedData itemData = items[i];
                object item = null;
                // An existing element is passed in, so it is deserialized into rather than
                // replaced by a fresh object.
                if (getItem != null && i < existingSize) {
                    item = getItem.Invoke(collection, new object[] { i });
                }

                itemResult = SerializerUtility.TryDeserialize(itemData, elementType, ref item);
                result.AddMessages(itemResult);
                // A failed item is left out of the collection, but its messages stay in the
                // result.
                if (itemResult.Failed) {
                    continue;
                }
                // With 2 existing elements and 3 items, indices 0 and 1 are set and the third is
                // added. Existing elements past the data's length are left in place.
                if (setItem != null && i < existingSize) {
                    setItem.Invoke(collection, new object[] { i, item });
                } else {
                    addMethod.Invoke(collection, new object[] { item });
                }
            }
            return result;
        }

        public override ProcessResult SerializeGenericItems(object instance, out SerializedData serialized, Type storageType) {
            IEnumerable collection = (IEnumerable)instance;
            ProcessResult result = ProcessResult.Success;
            Type elementType = GetElementType(storageType);
            // The count is only a capacity hint for the list.
            serialized = SerializedData.CreateList(HintSize(collection));
            List<SerializedData> items = serialized.AsList;
            foreach (object item in collection) {
                SerializedData itemData;
                ProcessResult itemResult = SerializerUtility.TrySerialize(elementType, item, out itemData);
                result.AddMessages(itemResult);
                if (itemResult.Failed) {
                    continue;
                }
                items.Add(itemData);
            }
            // Uses the runtime type, not storageType. A Stack pushed 1, 2, 3 enumerates 3, 2, 1;
            // reversing stores 1, 2, 3, so pushing them back in order restores 3 on top.
            if (IsStack(((object)collection).GetType())) {
                items.Reverse();
            }
            return result;
        }

        private static void TryClear(Type type, object instance) {
            MethodInfo clearMethod = ReflectionUtility.GetFlattenedMethod(type, "Clear");
            if (clearMethod != null) {
                clearMethod.Invoke(instance, null);
            }
        }

        private static Type GetElementType(Type objectType) {
            if (objectType.HasElementType) {
                return objectType.GetElementType();
            }
            // Any IEnumerable<T> supplies T; a non-generic collection gets object.
            Type collectionInterface = TypeInterfaces.GetInterface(objectType, typeof (IEnumerable<>));
            if (collectionInterface != null) {
                return collectionInterface.GetGenericArguments()[0];
            }
            return typeof (object);
        }

        public override bool HasAddMethod(Type type) {
            if (!typeof(IEnumerable).IsAssignableFrom(type)) {
                return false;
            }
            // True only for an IEnumerable that GetAddMethod can find an adding method on.
            return !(GetAddMethod(type) == null);
        }

        /// <summary>
        /// Collections without ICollection report 0.
        /// </summary>
        private static int HintSize(IEnumerable collection) {
            if (collection is ICollection) {
                return ((ICollection)collection).Count;
            }
            return 0;
        }

        public override object CreateDefaultInstance(SerializedData data, Type storageType) {
            return MetaType.Get(SerializerUtility.Config, storageType).CreateInstance();
        }

        private static int TryGetExistingSize(Type type, object instance) {
            PropertyInfo countProperty = ReflectionUtility.GetFlattenedProperty(type, "Count");
            if (countProperty != null) {
                // Count is cast to int; without a Count property the size is 0, so no slot is
                // reused.
                return (int)countProperty.GetGetMethod().Invoke(instance, null);
            }
            return 0;
        }

        private static MethodInfo GetAddMethod(Type type) {
            // The ICollection<T>.Add method wins; otherwise a method named Add, then Push, then
            // Enqueue is searched, in that order.
            Type collectionInterface = TypeInterfaces.GetInterface(type, typeof (ICollection<>));
            if (collectionInterface != null) {
                MethodInfo addMethod = ReflectionUtility.GetDeclaredMethod(collectionInterface, "Add");
                if (addMethod != null) {
                    return addMethod;
                }
            }
            return ReflectionUtility.GetFlattenedMethod(type, "Add") ?? ReflectionUtility.GetFlattenedMethod(type, "Push") ?? ReflectionUtility.GetFlattenedMethod(type, "Enqueue");
        }
    }
}
