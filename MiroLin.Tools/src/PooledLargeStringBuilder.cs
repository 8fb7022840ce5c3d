using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace MiroLin.Tools
{
    /// <summary>
    /// Билдер строк с разбивкой на куски для больших строк.
    /// Выставляет свои параметры при каждом вызове Get, после сброса (Free) - свойства возвращаются к значениям по умолчанию.
    /// </summary>
    public static class PooledLargeStringBuilder
    {
        /// <summary>
        /// Free resets every returned builder to this capacity, so Get leaves capacity alone when
        /// this value is requested.
        /// </summary>
        private const int BUILDER_INIT_CHUNK_SIZE = 1024;

        /// <summary>
        /// Максимальный размер чанка, на который разбиываем большие строки.
        /// CONSTRAIN: TSQLQueryResult.CountSeconds == 2; TSQLQueryResult.MaxSQLQueryLength;
        /// </summary>
        public const int BUILDER_MAX_STRING_LEN = 40000;

        /// <summary>
        /// Пул объектов StringBuilder, переиспользуем билдеры.
        /// </summary>
        private static readonly ObjectPool<StringBuilder> _stringBuilderPool = new ObjectPool<StringBuilder>(() => new StringBuilder(), Environment.ProcessorCount);

        /// <summary>
        /// Shared zero-column result for a null builder.
        /// </summary>
        private static readonly int[,] _emptyChunks = new int[0, 0];

        /// <summary>
        /// Создает lazy-билдер с одной емкостью. При первом обращении к свойству будет создан объект <see cref="StringBuilder"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Lazy<StringBuilder> GetLazy(int capacity = BUILDER_INIT_CHUNK_SIZE) => new Lazy<StringBuilder>(() => Get(capacity));

        /// <summary>
        /// Создает <see cref="StringBuilder"/>, выделяя первоначальный размер под <paramref name="capacity"/>
        /// </summary>
        public static StringBuilder Get(int capacity = BUILDER_INIT_CHUNK_SIZE)
        {
            var res = _stringBuilderPool.Allocate();

            // The Capacity setter throws ArgumentOutOfRangeException for a negative value.
            if (capacity != BUILDER_INIT_CHUNK_SIZE)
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

            // A builder that was never created gives an empty string, not null; only a null Lazy
            // gives null.
            if (!sb.IsValueCreated)
                return string.Empty;

            return GetStringAndRelease(sb.Value);
        }

        /// <summary>
        /// Возвращает строку из <see cref="StringBuilder"/> и сбрасывает (освобождает) <see cref="StringBuilder"/> c возвратом в пул.
        /// </summary>
        public static string GetStringAndRelease(StringBuilder sb)
        {
            if (sb is null)
                return null;

            // Copy the text before Free clears the builder, or an empty string would be returned.
            var res = sb.ToString();
            Free(sb);
            return res;
        }

        /// <summary>
        /// Декорирует <see cref="Free(StringBuilder)"/> для работы с ленивыми (отложенными) StringBuilder.
        /// </summary>
        public static void Free(Lazy<StringBuilder> sb)
        {
            // A builder that was never created was never taken from the pool, so creation is not
            // forced here.
            if (sb?.IsValueCreated != true)
                return;

            Free(sb.Value);
        }

        /// <summary>
        /// Освобождает вставленный в <see cref="StringBuilder"/> пул. 
        /// Метод также сбрасывает содержимое <see cref="StringBuilder"/> и делает <see cref="StringBuilder.Capacity"/> равной <see cref="BUILDER_INIT_CHUNK_SIZE"/>
        /// </summary>
        public static void Free(StringBuilder sb)
        {
            if (sb is null)
                return;

            // Clear first, because the Capacity setter throws when set below the current Length.
            sb.Clear();
            sb.Capacity = BUILDER_INIT_CHUNK_SIZE;

            _stringBuilderPool.Free(sb);
        }

        #region INTERNAL

        /// <summary>
        /// Row 0 holds start offsets and row 1 holds lengths. Example: length 90000 gives starts 0,
        /// 40000 and 80000 with lengths 40000, 40000 and 10000. Length 0 gives no columns.
        /// </summary>
        private static int[,] GetChunks(StringBuilder sb)
        {
            if (sb is null)
                return _emptyChunks;

            int sbLen = sb.Length;
            int un = sbLen / BUILDER_MAX_STRING_LEN;
            int rem = sbLen % BUILDER_MAX_STRING_LEN;

            var res = new int[2, rem == 0 ? un : un + 1];
            int upper = res.GetUpperBound(1);
            for (int i = 0; i <= upper; i++)
            {
                int start = i * BUILDER_MAX_STRING_LEN;

                res[0, i] = start;
                // Only the last chunk can be shorter, and only when the length is not a multiple
                // of 40000.
                res[1, i] = i == upper && rem != 0 ? rem : BUILDER_MAX_STRING_LEN;
            }
            return res;
        }

        /// <summary>
        /// Runs lazily: sbAction executes on the first MoveNext. The builder goes back to the pool
        /// only when enumeration ends or the enumerator is disposed.
        /// </summary>
        private static IEnumerable<string> GetChunkIterator(Action<StringBuilder> sbAction)
        {
            var sb = Get(BUILDER_INIT_CHUNK_SIZE);
            try
            {
                sbAction(sb);

                var chunks = GetChunks(sb);
                for (int i = 0; i <= chunks.GetUpperBound(1); i++)
                {
                    // Each chunk is copied out before it is yielded, so the strings remain usable
                    // after the builder is freed.
                    yield return sb.ToString(chunks[0, i], chunks[1, i]);
                }
            }
            finally
            {
                Free(sb);
            }
        }

        #endregion


        /// <summary>
        /// Applies the GetChunks split to a length. Example: 80000 calls action(0, 40000) and then
        /// action(40000, 40000); 0 makes no calls.
        /// </summary>
        public static void ProcessChunks(int len, Action<int, int> action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            int un = len / BUILDER_MAX_STRING_LEN;
            int rem = len % BUILDER_MAX_STRING_LEN;

            int upper = (rem == 0 ? un : un + 1) - 1;
            for (int i = 0; i <= upper; i++)
            {
                int start = i * BUILDER_MAX_STRING_LEN;
                int chunklen = BUILDER_MAX_STRING_LEN;
                if (i == upper && rem != 0) chunklen = rem;
                action(start, chunklen);
            }
        }

        public static IEnumerable<string> GetChunk(Action<StringBuilder> sbAction)
        {
            // Checked here because the iterator body does not run until enumeration starts.
            if (sbAction == null)
                throw new ArgumentNullException(nameof(sbAction));

            return GetChunkIterator(sbAction);
        }
    }
}
