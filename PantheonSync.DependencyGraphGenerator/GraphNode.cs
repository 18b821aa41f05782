using System;
using System.Collections.Generic;
using System.Linq;

namespace PantheonSync.DependencyGraphGenerator
{
    /// <summary>
    ///   Generic object for representing a node from a graph.
    /// </summary>
    public class GraphNode<TData>
    {
        /// <summary>
        ///   Creates a node with the given key and data.
        /// </summary>
        public GraphNode(string key, TData data)
        {
            // Key is not validated here, so uniqueness across the graph is up to whoever builds
            // it.
            this.Key = key;

            this.Data = data;

            // Only the dictionary keys are used; the bool value is always true and serves as a
            // set.
            this._ParentKeys = new Dictionary<string, bool>();
            this._ChildKeys = new Dictionary<string, bool>();
        }

        /// <summary>
        ///   Data associated with this node.
        /// </summary>
        public TData Data
        {
            get; private set;
        }

        /// <summary>
        ///   User-defined unique identifier for this node.
        /// </summary>
        public string Key
        {
            get; private set;
        }

        /// <summary>
        ///   Keys of this node's parents.
        /// </summary>
        private Dictionary<string, bool> _ParentKeys { get; set; }

        /// <summary>
        ///   Keys of this node's children.
        /// </summary>
        private Dictionary<string, bool> _ChildKeys { get; set; }

        /// <summary>
        ///   Adds a new parent relationship to this node.
        /// </summary>
        public void AddParentKey(string key)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so adding the same
            // parent twice fails rather than being ignored; a null key throws
            // ArgumentNullException.
            _ParentKeys.Add(key, true);
        }

        /// <summary>
        ///   Adds a new child relationship to this node.
        /// </summary>
        public void AddChildKey(string key)
        {
            // Same rule as AddParentKey: a repeated or null child key throws.
            _ChildKeys.Add(key, true);
        }

        /// <summary>
        ///  Checks if provided key is associated with a child.
        /// </summary>
        public bool HasChildKey(string key)
        {
            return _ChildKeys.ContainsKey(key);
        }

        /// <summary>
        ///   Checks if provided key is associated with a parent.
        /// </summary>
        public bool HasParentKey(string key)
        {
            return _ParentKeys.ContainsKey(key);
        }

        /// <summary>
        ///   Returns an array of all the parent keys defined on this node.
        /// </summary>
        public string[] GetParentKeys()
        {
            // Returns a new array each call, so callers can change it without touching the node's
            // links; order follows the dictionary and is not guaranteed.
            return this._ParentKeys.Keys.ToArray();
        }
        /// <summary>
        ///   Returns an array of all the child keys defined on this node.
        /// </summary>
        public string[] GetChildKeys()
        {
            return this._ChildKeys.Keys.ToArray();
        }

        /// <summary>
        ///   Returns true if this node has no parents.
        /// </summary>
        public bool IsRootNode()
        {
            // A node with no parent links counts as a root even if it has no children, so an
            // isolated node is both root and leaf.
            return !this._ParentKeys.Any();
        }

        /// <summary>
        ///   Returns true if this node has no children. For example, if you have a tree of leaf nodes, where
        /// leaf nodes have parents, but no children.
        /// </summary>
        public bool IsLeafNode()
        {
            return !this._ChildKeys.Any();
        }

        /// <summary>
        ///   Helper to display all node data to console.
        /// </summary>
        public void DisplayToConsole()
        {
            Console.WriteLine("-----------------------------------");
            Console.WriteLine("NODE: " + Key);
            // Keys are joined with commas and no spaces; an empty set prints nothing after the
            // label.
            Console.WriteLine("Parent keys: " + string.Join(",", _ParentKeys.Keys));
            Console.WriteLine("Child keys: " + string.Join(",", _ChildKeys.Keys));
        }
    }
}
