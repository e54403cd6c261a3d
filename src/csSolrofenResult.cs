/*
 * Interface exposing results through one read-only property returning a string-keyed dictionary.
 */
using System.Collections.Generic;

public interface csSolrofenResult
{
    IDictionary<string, object> ResultDictionary { get; }
}
