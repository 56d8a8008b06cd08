/*
 * Holds a resource path and a type name, and turns the name into a System.Type by looking it up in
 * the executing assembly, caching the result in the private _type field. Each of the
 * Type-returning methods runs the same check-then-lookup body against that one field, so whichever
 * is called first fills the cache for all the rest on that struct value.
 */
using System;

[Serializable]
public struct ResourceConfig
{
    /// <summary>
    /// path is carried as data only, and no method here reads it.
    /// </summary>
    public string path;
    /// <summary>
    /// type must be the full name, namespace included, of a type defined in the executing assembly,
    /// since the lookup searches only that assembly, and the search is case-sensitive.
    /// </summary>
    public string type;

    /// <summary>
    /// _type caches the lookup result. It is not refreshed when type changes after a successful
    /// lookup, so the earlier Type keeps being returned.
    /// </summary>
    private Type _type;
    /// <summary>
    /// When the cache is null the name is resolved with Assembly.GetType, which returns null for an
    /// unknown name, so a failed lookup is repeated on every call rather than cached.
    /// </summary>
    public Type ResolveType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    /// <summary>
    /// A null type name makes Assembly.GetType throw ArgumentNullException on the first call,
    /// before anything is cached.
    /// </summary>
    public Type LookupType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type FindType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type LoadType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    /// <summary>
    /// Because ResourceConfig is a struct, the cache lives in each copy. Calling this on a copy,
    /// such as one returned by a property or read out of a list, fills only that copy's _type and
    /// leaves the stored value uncached.
    /// </summary>
    public Type FetchType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type ObtainType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type ReadType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type QueryType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    /// <summary>
    /// The executing assembly here is the one containing ResourceConfig, not the caller's, so a
    /// name for a type in another assembly, for example a UnityEngine type, resolves to null.
    /// </summary>
    public Type GetResolvedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type GetLoadedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type GetLookupType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type GetFoundType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type GetFetchedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type GetObtainedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type GetReadType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type GetQueriedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    /// <summary>
    /// All methods share _type, so once, say, ResolveType has succeeded, this returns the same Type
    /// object without a second reflection lookup.
    /// </summary>
    public Type ResolveExecutingType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type LookupExecutingType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type FindExecutingType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type LoadExecutingType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type FetchExecutingType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type ObtainExecutingType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type ReadExecutingType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type QueryExecutingType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    /// <summary>
    /// Calling this on a readonly field of this struct type works on a defensive copy, so the
    /// result is computed but the field's cache stays empty and the lookup repeats.
    /// </summary>
    public Type ResolveAssemblyType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type LookupAssemblyType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type FindAssemblyType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type LoadAssemblyType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type FetchAssemblyType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type ObtainAssemblyType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type ReadAssemblyType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type QueryAssemblyType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    /// <summary>
    /// Nested types need the runtime form of the full name, with a plus sign between the outer and
    /// inner type, for the lookup to find them.
    /// </summary>
    public Type ResolveNamedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type LookupNamedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type FindNamedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type LoadNamedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type FetchNamedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type ObtainNamedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type ReadNamedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type QueryNamedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    /// <summary>
    /// Despite the differing names, this method and its neighbours do not call each other. Each
    /// reads _type directly and fills it itself when empty.
    /// </summary>
    public Type ResolveCachedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type LookupCachedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type FindCachedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type LoadCachedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type FetchCachedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type ObtainCachedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type ReadCachedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type QueryCachedType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    /// <summary>
    /// A generic type needs the backtick arity suffix in its full name, so a two-parameter generic
    /// named Pair resolves only as Pair`2.
    /// </summary>
    public Type ResolveRuntimeType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type LookupRuntimeType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type FindRuntimeType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type LoadRuntimeType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    public Type FetchRuntimeType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
    /// <summary>
    /// Like all the others, a null return here means the name matched no type in the executing
    /// assembly at the time of this call.
    /// </summary>
    public Type ObtainRuntimeType() { if (_type == null)
        { _type = System.Reflection.Assembly.GetExecutingAssembly().GetType(type); } return _type;
    }
}
