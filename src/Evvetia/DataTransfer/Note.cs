/*
 * Data contract for a note with validated Value and a soft-delete flag shown inverted through
 * State. It supports shallow cloning and ordering by Id. EmptyNote presets Id -1.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Evvetia.DataTransfer
{
    [DataContract]
    public class Note : ICloneable
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = false, ErrorMessage = "Поле не может быть пустым")]
        [StringLength(55, MinimumLength = 1, ErrorMessage = "Длина поля не должна превышать 55 символов")]
        public string Value { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Not a DataMember, so it is not serialized. IsDeleted true yields "Нет", false yields
        /// "Да".
        /// </summary>
        public string State              //инвертируеться для отображения активности
        {
            get
            {
                if (IsDeleted == true)
                    return "Нет";
                else
                    return "Да";
            }
        }
        public object Clone()
        {
            // Shallow copy. Every member is a value type or an immutable string, so the copy is
            // independent.
            return this.MemberwiseClone();
        }
    }

    public class EmptyNote : Note
    {
        public EmptyNote()
        {
            base.Id = -1;
            base.Value = "Пусто";
        }
    }

    //класс компаратор для обобщённых классов
    public class NoteCompare : IComparer<Note>
    {
        public int Compare(Note x, Note y)
        {
            // Throws NullReferenceException if either note is null.
            return x.Id.CompareTo(y.Id);
        }
    }
}
