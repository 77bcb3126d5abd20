/*
 * Defines immutable holders for two, three and four values, each set once by its constructor and
 * read through Item properties. The two-item and four-item classes override Equals and
 * GetHashCode, so instances with equal items compare equal and can be found by List.Contains or
 * used as dictionary keys. The three-item class keeps the default reference equality. The
 * four-item class also defines == and !=, and an Unpack that passes its items to a delegate.
 */
using System;

namespace Eppy {
    /// <summary>
    /// Sealed, so the "as" cast in Equals can only succeed for this exact pair type.
    /// </summary>
    public sealed class Tuple<T1, T2> {
        private readonly T1 item1;
        public T1 Item1 {
            get {
                return item1;
            }
        }
        private readonly T2 item2;
        public T2 Item2 {
            get {
                return item2;
            }
        }

        public Tuple(T1 item1, T2 item2) {
            this.item1 = item1;
            this.item2 = item2;
        }

        /// <summary>
        /// Starts at 17, then for each item multiplies by 23 and adds the item's hash, with null
        /// counting as 0. For (1, 2) with ints: 17*23+1 = 392, then 392*23+2 = 9018, while (2, 1)
        /// gives 9040, so item order matters; overflow wraps silently in the default unchecked
        /// context.
        /// </summary>
        public override int GetHashCode() {
            int hash = 17;
            hash = hash * 23 + ((item1 != null) ? item1.GetHashCode() : 0);
            hash = hash * 23 + ((item2 != null) ? item2.GetHashCode() : 0);
            return hash;
        }

        public override bool Equals(object o) {
            // The cast yields null for null or any other type, including tuples with different
            // type arguments, and these are unequal.
            Tuple<T1, T2> tuple = o as Tuple<T1, T2>;
            if (object.ReferenceEquals(tuple, null)) {
                return false;
            }
            // Static object.Equals treats two null items as equal and one null item as unequal,
            // otherwise deferring to the item's own Equals.
            return object.Equals(item1, tuple.item1) && object.Equals(item2, tuple.item2);
        }
    }

    /// <summary>
    /// No Equals or GetHashCode override, so two triples holding the same items are still different
    /// objects to Contains or a dictionary.
    /// </summary>
    public sealed class Tuple<T1, T2, T3> {
        private readonly T1 item1;
        public T1 Item1 {
            get {
                return item1;
            }
        }
        private readonly T2 item2;
        public T2 Item2 {
            get {
                return item2;
            }
        }

        private readonly T3 item3;
        public T3 Item3 {
            get {
                return item3;
            }
        }

        public Tuple(T1 item1, T2 item2, T3 item3) {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }
    }

    public sealed class Tuple<T1, T2, T3, T4> {
        private readonly T1 item1;
        public T1 Item1 {
            get {
                return item1;
            }
        }
        private readonly T2 item2;
        public T2 Item2 {
            get {
                return item2;
            }
        }

        private readonly T3 item3;
        public T3 Item3 {
            get {
                return item3;
            }
        }

        private readonly T4 item4;
        public T4 Item4 {
            get {
                return item4;
            }
        }

        public Tuple(T1 item1, T2 item2, T3 item3, T4 item4) {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        public override int GetHashCode() {
            int hash = 17;
            hash = hash * 23 + ((item1 != null) ? item1.GetHashCode() : 0);
            hash = hash * 23 + ((item2 != null) ? item2.GetHashCode() : 0);
            hash = hash * 23 + ((item3 != null) ? item3.GetHashCode() : 0);
            hash = hash * 23 + ((item4 != null) ? item4.GetHashCode() : 0);
            return hash;
        }

        public override bool Equals(object o) {
            // Requires the exact runtime type before the cast below, so null and other types
            // return false without throwing.
            if (object.ReferenceEquals(o, null) || o.GetType() != typeof(Tuple<T1, T2, T3, T4>)) {
                return false;
            }

            Tuple<T1, T2, T3, T4> tuple = (Tuple<T1, T2, T3, T4>)o;
            // Both operands are statically this tuple type, so this calls the overloaded == below
            // rather than comparing references.
            return this == tuple;
        }

        /// <summary>
        /// Two null tuples are equal and one null tuple is not. The per-item checks return early
        /// only when a's item is null and b's is not; the reverse case reaches object.Equals, which
        /// also gives false.
        /// </summary>
        public static bool operator ==(Tuple<T1, T2, T3, T4> a, Tuple<T1, T2, T3, T4> b) {
            if (object.ReferenceEquals(a, null)) {
                return object.ReferenceEquals(b, null);
            }
            if (object.ReferenceEquals(b, null)) {
                return false;
            }
            if (object.ReferenceEquals(a.item1, null)) {
                if (!object.ReferenceEquals(b.item1, null)) {
                    return false;
                }
            }
            if (object.ReferenceEquals(a.item2, null)) {
                if (!object.ReferenceEquals(b.item2, null)) {
                    return false;
                }
            }
            if (object.ReferenceEquals(a.item3, null)) {
                if (!object.ReferenceEquals(b.item3, null)) {
                    return false;
                }
            }
            if (object.ReferenceEquals(a.item4, null)) {
                if (!object.ReferenceEquals(b.item4, null)) {
                    return false;
                }
            }

            return object.Equals(a.item1, b.item1) && object.Equals(a.item2, b.item2) && object.Equals(a.item3, b.item3) && object.Equals(a.item4, b.item4);
        }

        public static bool operator !=(Tuple<T1, T2, T3, T4> a, Tuple<T1, T2, T3, T4> b) {
            return !(a == b);
        }

        /// <summary>
        /// Calls the delegate once with the four items in order; a null delegate throws
        /// NullReferenceException.
        /// </summary>
        public void Unpack(Action<T1, T2, T3, T4> unpackerDelegate) {
            unpackerDelegate(Item1, Item2, Item3, Item4);
        }
    }
}
