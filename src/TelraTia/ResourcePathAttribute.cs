/*
 * A class-level attribute that records a resource path, dropping one leading slash so "/UI/Menu"
 * is stored as "UI/Menu"; a null or empty path logs an error and leaves Path null.
 */
using System;
using UnityEngine;

namespace TelraTia
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ResourcePathAttribute : Attribute
    {
        public ResourcePathAttribute(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                if (path[0] == '/')
                {
                    path = path.Substring(1);
                }

                Path = path;
            }
            else
            {
                Debug.LogError("Invalid path (empty/null).");
            }
        }

        public string Path { get; set; }
    }
}
