using System;
namespace MiroLin.BL
{
    /// <summary>
    ///   Класс для получения инстанса одноэлементного массива. Содержимое массива всегда должно быть null. Это можно сделать в Dispose.
    /// </summary>
    /// <typeparam name="T">Тип содержимого массива.</typeparam>
    public class OneElementArray<T> : IDisposable where T : class
    {
        /// <summary>
        ///   Получение ссылки на одноэлементный массив.
        /// </summary>
        public T[] Get()
        {
            // The same array instance is returned on every call, so a caller must not keep it
            // after Dispose or share it between concurrent users.
            return _oneEntArray;
        }

        /// <summary>
        ///   Получение ссылки на одноэлементный массив с элементом, установленным в element.
        /// </summary>
        public T[] GetAndSet(T element)
        {
            _oneEntArray[0] = element;
            return _oneEntArray;
        }

        /// <summary>
        /// Сбросить массив в null.
        /// </summary>
        public void Dispose()
        {
            // Clearing the slot drops the reference to the last element so the shared array does
            // not keep it alive.
            _oneEntArray[0] = null;
        }

        private readonly T[] _oneEntArray = new T[1];
    }
}
