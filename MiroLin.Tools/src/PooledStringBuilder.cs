using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Text;

namespace MiroLin.Tools
{
    /// <summary>
    /// Билдер строк без разбивки на куски. 
    /// Выставляет свои параметры при первом обращении, после сброса (Free) - свойства возвращаются к значениям по умолчанию.
    /// </summary>
    public static class PooledStringBuilder
    {
        /// <summary>
        /// Default capacity, restored on every builder that goes back to the pool.
        /// </summary>
        private const int MAX_BUILDER_CHUNK_SIZE = 512;
        /// <summary>
        /// Requests and builders above this capacity bypass the pool.
        /// </summary>
        private const int MAX_BUILDER_SIZE = 1024;

        /// <summary>
        /// Пул объектов StringBuilder, переиспользуем билдеры.
        /// </summary>
        private static readonly ObjectPool<StringBuilder> _stringBuilderPool
                    = new ObjectPool<StringBuilder>(() => new StringBuilder(), 100);

        /// <summary>
        /// Создает lazy-билдер с одной емкостью. При первом обращении к свойству будет создан объект <see cref="StringBuilder"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Lazy<StringBuilder> GetLazy(int capacity = MAX_BUILDER_CHUNK_SIZE) => new Lazy<StringBuilder>(() => Get(capacity));

        /// <summary>
        /// Создает <see cref="StringBuilder"/>, выделяя первоначальный размер под <paramref name="capacity"/>
        /// </summary>
        public static StringBuilder Get(int capacity = MAX_BUILDER_CHUNK_SIZE)
        {
            // если большой размер, то инизиализируем не пулируемую строку
            if (capacity > MAX_BUILDER_SIZE)
                return new StringBuilder(capacity);

            var res = _stringBuilderPool.Allocate();

            // Clear comes before the Capacity assignment, which throws when set below the current
            // Length.
            res.Clear();
            res.Capacity = capacity;
           
            return res;
        }

        /// <summary>
        /// Декорирует <see cref="GetStringAndRelease(StringBuilder)"/> для работы с ленивыми (отложенными) StringBuilder.
        /// </summary>
        public static string GetStringAndRelease(Lazy<StringBuilder> sb)
        {
            if (sb is null)
                return null;

            // A builder that was never created gives an empty string; only a null Lazy gives null.
            if (!sb.IsValueCreated)
                return string.Empty;

            return GetStringAndRelease(sb.Value);
        }

        /// <summary>
        /// Освобождает (сбрасывает) <see cref="StringBuilder"/> c возвратом в пул и выдает строку из <see cref="StringBuilder"/>
        /// </summary>
        public static string GetStringAndRelease(this StringBuilder sb)
        {
            if (sb is null)
                return null;

            // Copy the text before Free clears the builder.
            var res = sb.ToString();
            Free(sb);
            return res;
        }

        /// <summary>
        /// Декорирует <see cref="Free(StringBuilder)"/> для работы с ленивыми (отложенными) StringBuilder.
        /// </summary>
        public static void Free(Lazy<StringBuilder> sb)
        {
            if (sb is null) return;

            if (sb.IsValueCreated)
                Free(sb.Value);
        }

        /// <summary>
        /// Освобождает вставленный в <see cref="StringBuilder"/> пул. 
        /// Метод также сбрасывает содержимое <see cref="StringBuilder"/> и делает <see cref="StringBuilder.Capacity"/> равной значениям по умолчанию
        /// </summary>
        public static void Free(StringBuilder sb)
        {
            if (sb is null) return;

            // A builder grown past 1024, even one taken from the pool, is cleared but not
            // returned, so Free never puts a larger buffer into the pool.
            if (sb.Capacity > MAX_BUILDER_SIZE)
            {
                sb.Clear();
                return;
            }

            sb.Clear();
            sb.Capacity = MAX_BUILDER_CHUNK_SIZE;

            _stringBuilderPool.Free(sb);
        }

        /// <summary>
        /// Склеиваем массив строк с использованием stringbuilder
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ConcatSrings(string str1, string str2, string str3, string str4, string str5)
        {
            // Null arguments append nothing. The builder goes back to the pool unless appending
            // pushed its capacity past 1024.
            return GetStringAndRelease(Get().Append(str1).Append(str2).Append(str3).Append(str4).Append(str5));
        }
    }
}
