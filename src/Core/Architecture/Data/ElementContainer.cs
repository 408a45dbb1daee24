/*
 * Keeps elements in the order they were added and returns the first one that fits the requested
 * type. When two elements fit, the earlier one always wins.
 */
using System;
using System.Collections.Generic;

namespace ElleLia.Core.Architecture.Data
{
    public class ElementContainer : IElementContainer
    {
        private readonly List<object> _elements = new List<object>();

        public IReadOnlyList<object> Elements => _elements;

        public void AddElement(object p_element)
        {
            _elements.Add(p_element);
        }

        public T GetElement<T>(bool p_required = false)
        {
            foreach (object element in _elements)
            {
                // This is an is-check, so asking for an interface or base class finds any element
                // that implements or derives from it.
                if (element is T found)
                {
                    return found;
                }
            }

            if (p_required)
            {
                throw new InvalidOperationException($"{GetType().Name} holds no {typeof(T).Name}");
            }

            return default;
        }
    }
}
