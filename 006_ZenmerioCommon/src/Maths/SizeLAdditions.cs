/*
 * SizeL extensions: conversion to SizeF relies on an implicit conversion, and a size counts as
 * empty when either dimension is empty.
 */
namespace Zenmerio.Common.Maths
{
    public static class SizeLAdditions
    {
        public static System.Drawing.SizeF ToSizeF(this SizeL size)
        {
            return size;
        }

        public static bool IsEmpty(this SizeL size)
        {
            bool result = size.Width.IsEmpty || size.Height.IsEmpty;
            return result;
        }
    }
}
