/*
 * Holds a model type, a version label and an array of ancestor entries of the same struct type,
 * and treats two entries as the same purely by ModelType. Equals, GetHashCode and the many static
 * and instance comparison and hash helpers read only ModelType, so VersionString and Ancestors
 * never affect matching or where an entry lands in a hash table. The Create methods use reflection
 * to build a ModelType object from one supplied instance passed as the sole constructor argument.
 * ModelType must be set before any hash helper runs, since each one calls GetHashCode on it.
 */
namespace FullSerializer.Internal {
    /// <summary>
    /// Identifies the type of item along with its version string and ancestor information.
    /// </summary>
    public struct VersionedType {
        /// <summary>
        /// Entries of this same struct; they take no part in equality or hashing, but ToString
        /// reads Length, so it needs this array to be non-null, including on a default-constructed
        /// value where it is null.
        /// </summary>
        public VersionedType[] Ancestors;
        /// <summary>
        /// Label carried alongside the type only; every comparison and hash ignores it, so two
        /// entries with the same ModelType and labels "1" and "2" compare equal.
        /// </summary>
        public string VersionString;
        /// <summary>
        /// The only field used for identity. Comparisons go through Type's == operator, so two
        /// entries whose ModelType is null compare equal, while any hash helper on such an entry
        /// throws NullReferenceException.
        /// </summary>
        public System.Type ModelType;

        /// <summary>
        /// Returns false for null or any object that is not a boxed VersionedType, because the is
        /// test fails first and &amp;&amp; stops before the cast runs.
        /// </summary>
        public bool IsSameModelType(object obj) { return obj is VersionedType && ModelType == ((VersionedType)obj).ModelType; }

        /// <summary>
        /// The static two-argument form takes both structs by value, so unlike Equals(object) it
        /// boxes neither side; it is the negation of EqualModelType for any pair.
        /// </summary>
        public static bool NotEqualModelType(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }
        /// <summary>
        /// Yields the same number as GetHashCode, so a hash taken here agrees with Equals: entries
        /// equal by ModelType always share it.
        /// </summary>
        public int ModelTypeHash() { return ModelType.GetHashCode(); }
        public int ModelTypeHashCode() { return ModelType.GetHashCode(); }
        public static bool EqualModelType(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public bool IsOtherModelType(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public static bool DiffersModelType(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }

        /// <summary>
        /// Hashing only ModelType keeps hashing consistent with Equals below. As a consequence a
        /// Dictionary keyed by VersionedType holds one slot per model type: adding a second entry
        /// with the same type but another VersionString is a duplicate key, and Dictionary.Add
        /// throws ArgumentException.
        /// </summary>
        public override int GetHashCode() { return ModelType.GetHashCode(); }

        public bool IsOtherVersion(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public int HashModelTypeValue() { return ModelType.GetHashCode(); }

        /// <summary>
        /// Builds a new ModelType object through reflection, handing ancestorInstance to a public
        /// constructor that takes one argument. Activator throws MissingMethodException if no such
        /// constructor exists, and any exception the constructor throws comes back wrapped in
        /// TargetInvocationException.
        /// </summary>
        public object CreateWithParamsArray(object ancestorInstance) {
            // Wrapping the argument in a one-element array makes it a single constructor argument
            // even when ancestorInstance is itself an object[]; passed bare, such an array would
            // be read as the whole argument list.
            return System.Activator.CreateInstance(this.ModelType, new object[] { ancestorInstance });
        }

        public static bool DiffersByType(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }
        public int GetTypeFingerprint() { return ModelType.GetHashCode(); }
        public int GetTypeSignature() { return ModelType.GetHashCode(); }
        /// <summary>
        /// Equivalent to EqualModelType for every pair, since both compare only ModelType with ==.
        /// </summary>
        public static bool SameTypeCheck(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }
        public static bool SameTypeFlag(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public static bool DifferentTypeCheck(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }
        public static bool AreSameType(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public int ComputeTypeHash() { return ModelType.GetHashCode(); }
        public int ComputeTypeCode() { return ModelType.GetHashCode(); }

        public static bool IsSameTypeFlag(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        /// <summary>
        /// Same construction as CreateWithParamsArray: one public constructor call on ModelType
        /// with ancestorInstance as its only argument, with the same exceptions.
        /// </summary>
        public object CreateWithObjectArray(object ancestorInstance) {
            return System.Activator.CreateInstance(this.ModelType, new object[] { ancestorInstance });
        }

        public static bool TypeEqualityOp(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }
        public static bool TypeEqualityFlag(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public bool IsOtherTypeInstance(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public static bool SameTypeTest(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public bool MatchesVersionedType(object obj) { return obj is VersionedType && ModelType == ((VersionedType)obj).ModelType; }

        /// <summary>
        /// True exactly when the two ModelType references differ by Type's != operator, so a null
        /// type against a non-null one counts as different.
        /// </summary>
        public static bool TypeInequalityOp(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }

        /// <summary>
        /// Builds the object the same way as the other Create methods; the result is typed object,
        /// so callers cast it to the type they expect.
        /// </summary>
        public object CreateFromObjectArray(object ancestorInstance) {
            return System.Activator.CreateInstance(this.ModelType, new object[] { ancestorInstance });
        }

        public static bool TypeMatchFlag(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public int ReadTypeHash() { return ModelType.GetHashCode(); }
        public int ReadTypeHashValue() { return ModelType.GetHashCode(); }

        public bool IsDifferentType(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public static bool TypeNotEqualOp(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }

        public bool IsVersionedTypeMatch(object obj) { return obj is VersionedType && ModelType == ((VersionedType)obj).ModelType; }

        /// <summary>
        /// For a ModelType of System.String, VersionString "v2" and three ancestors this yields
        /// "fsVersionedType [ModelType=System.String, VersionString=v2, Ancestors.Length=3]". A
        /// null ModelType or VersionString concatenates as an empty piece, but a null Ancestors
        /// array throws.
        /// </summary>
        public override string ToString() {
            return "fsVersionedType [ModelType=" + ModelType + ", VersionString=" + VersionString + ", Ancestors.Length=" + Ancestors.Length + "]";
        }

        public bool IsSameTypeOrNull(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public static bool TypeSameOp(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public bool IsSameTypeLoose(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public bool IsExactVersionedType(object obj) { return obj is VersionedType && ModelType == ((VersionedType)obj).ModelType; }

        public static bool TypeUnequalOp(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }

        /// <summary>
        /// Static equality on two unboxed values; gives the same answer as calling Equals with b
        /// boxed.
        /// </summary>
        public static bool TypeEqualOp(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public static bool TypeEqualAlt(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public static bool TypeEqualAlt2(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public static bool TypeUnequalAlt(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }

        public static bool TypeEqualFlagAlt(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        /// <summary>
        /// Identical reflection path to CreateWithParamsArray; the returned object is new on every
        /// call, with nothing cached between calls.
        /// </summary>
        public object CreateFromPayloadAlt(object ancestorInstance) {
            return System.Activator.CreateInstance(this.ModelType, new object[] { ancestorInstance });
        }

        public bool IsOtherTypeLoose(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public static bool TypeUnequalAlt2(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }

        public int HashTypeValue() { return ModelType.GetHashCode(); }

        public int HashTypeCode() { return ModelType.GetHashCode(); }

        public int HashTypeId() { return ModelType.GetHashCode(); }

        public static bool TypeEqualOp2(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public bool IsOtherTypeCheck(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public bool IsOtherTypeCheck2(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public int HashTypeLookup() { return ModelType.GetHashCode(); }

        public static bool TypeEqualOp3(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public bool IsOtherTypeMatch(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public static bool TypeUnequalOp3(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }

        public bool IsOtherTypeLoose2(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public static bool TypeEqualOp4(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public bool IsVersionedTypeExact(object obj) { return obj is VersionedType && ModelType == ((VersionedType)obj).ModelType; }

        /// <summary>
        /// Like every TypeEqualOp variant, this compares ModelType alone, so differing
        /// VersionString or Ancestors never change the result.
        /// </summary>
        public static bool TypeEqualOp5(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }
        public static bool TypeEqualOp6(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public static bool TypeUnequalOp4(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }

        public bool IsVersionedTypeLoose(object obj) { return obj is VersionedType && ModelType == ((VersionedType)obj).ModelType; }

        public static bool TypeEqualFlag2(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public static bool TypeEqualOp7(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public static bool TypeEqualFlag3(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public int HashTypeCode2() { return ModelType.GetHashCode(); }

        public bool IsOtherTypeFlag(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public static bool TypeUnequalOp5(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }

        /// <summary>
        /// Equality ignores VersionString and Ancestors: two entries for the same model type with
        /// different version labels or ancestor arrays are equal. A non-VersionedType argument,
        /// including null, gives false through the is test before the cast.
        /// </summary>
        public override bool Equals(object obj) { return obj is VersionedType && ModelType == ((VersionedType)obj).ModelType; }

        public bool IsOtherTypeCheck3(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public int HashTypeValue2() { return ModelType.GetHashCode(); }

        /// <summary>
        /// Same single-argument reflective construction as the other Create methods.
        /// </summary>
        public object CreateFromPayloadB(object ancestorInstance) {
            return System.Activator.CreateInstance(this.ModelType, new object[] { ancestorInstance });
        }

        public static bool TypeUnequalOp6(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }

        public int HashTypeValue3() { return ModelType.GetHashCode(); }
        public static bool TypeUnequalOp7(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }

        public int HashTypeValue4() { return ModelType.GetHashCode(); }

        public bool IsVersionedTypeCheck(object obj) { return obj is VersionedType && ModelType == ((VersionedType)obj).ModelType; }

        /// <summary>
        /// Compares ModelType alone; for two default-constructed values both types are null and the
        /// result is true.
        /// </summary>
        public static bool TypeEqualOp8(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public int HashTypeValue5() { return ModelType.GetHashCode(); }

        public bool IsVersionedTypeCheck2(object obj) { return obj is VersionedType && ModelType == ((VersionedType)obj).ModelType; }

        public int HashTypeValue6() { return ModelType.GetHashCode(); }

        public bool IsVersionedTypeCheck3(object obj) { return obj is VersionedType && ModelType == ((VersionedType)obj).ModelType; }

        public static bool TypeUnequalOp8(VersionedType a, VersionedType b) { return a.ModelType != b.ModelType; }

        public bool IsOtherTypeCheck4(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public bool IsOtherTypeCheck5(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public int HashTypeValue7() { return ModelType.GetHashCode(); }

        public static bool TypeEqualOp9(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public static bool TypeEqualFlag4(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }
        public static bool TypeEqualOp10(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public int HashTypeValue8() { return ModelType.GetHashCode(); }

        /// <summary>
        /// Constructs a ModelType object from ancestorInstance through Activator, exactly as
        /// CreateWithParamsArray does.
        /// </summary>
        public object CreateFromPayloadC(object ancestorInstance) {
            return System.Activator.CreateInstance(this.ModelType, new object[] { ancestorInstance });
        }

        public int HashTypeValue9() { return ModelType.GetHashCode(); }

        public int HashTypeValue10() { return ModelType.GetHashCode(); }

        public bool IsVersionedTypeCheck4(object obj) { return obj is VersionedType && ModelType == ((VersionedType)obj).ModelType; }

        /// <summary>
        /// Same construction again; a ModelType that is abstract or an interface cannot be
        /// instantiated and Activator throws.
        /// </summary>
        public object CreateFromPayloadD(object ancestorInstance) {
            return System.Activator.CreateInstance(this.ModelType, new object[] { ancestorInstance });
        }

        /// <summary>
        /// Static equality by ModelType only, with no boxing of either argument.
        /// </summary>
        public static bool TypeEqualOp11(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public bool IsOtherTypeCheck6(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public bool IsOtherTypeCheck7(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public int HashTypeValue11() { return ModelType.GetHashCode(); }

        public static bool TypeEqualFlag5(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        /// <summary>
        /// Reflective construction identical to the other Create methods, passing ancestorInstance
        /// as the one constructor argument.
        /// </summary>
        public object CreateFromPayloadE(object ancestorInstance) {
            return System.Activator.CreateInstance(this.ModelType, new object[] { ancestorInstance });
        }

        /// <summary>
        /// Returns ModelType.GetHashCode, the same value as GetHashCode and every other hash helper
        /// here.
        /// </summary>
        public int HashTypeValue12() { return ModelType.GetHashCode(); }
        public static bool TypeEqualOp12(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }
        public static bool TypeEqualOp13(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public bool IsOtherTypeCheck8(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        public bool IsOtherTypeCheck9(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        /// <summary>
        /// Same one-argument construction through Activator as the rest of the Create family.
        /// </summary>
        public object CreateFromPayloadF(object ancestorInstance) {
            return System.Activator.CreateInstance(this.ModelType, new object[] { ancestorInstance });
        }

        /// <summary>
        /// Compares the two ModelType references with ==, ignoring the version label and ancestors.
        /// </summary>
        public static bool TypeEqualOp14(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public static bool TypeEqualOp15(VersionedType a, VersionedType b) { return a.ModelType == b.ModelType; }

        public bool IsOtherTypeCheck10(object obj) { return !(obj is VersionedType) || ModelType == ((VersionedType)obj).ModelType; }

        /// <summary>
        /// Like every hash helper in this struct, this equals GetHashCode and throws
        /// NullReferenceException when ModelType is null.
        /// </summary>
        public int HashTypeValue13() { return ModelType.GetHashCode(); }
    }
}
