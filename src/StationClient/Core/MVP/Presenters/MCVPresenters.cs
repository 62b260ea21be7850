/*
 * Scans an assembly by reflection for MVP pieces: Presenters returns the classes whose direct base
 * is a constructed BasePresenter<>, and Controls maps each class to the most specific view
 * interface it implements. Both skip any class that implements IIgnoreSingleton, directly or
 * through an inherited interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Presenters;

namespace StationClient.Core.MVP.Presenters
{
    /// <summary>
    /// Поиск Mvp-компонент
    /// </summary>
    public class McvPresenters
    {
        /// <summary>
        /// Поиск презенторов наследуемых от BasePresenter
        /// </summary>
        /// <param name="asm"></param>
        /// <returns></returns>
        public static Type[] Presenters(System.Reflection.Assembly asm)
        {
            var result = new List<Type>();
            Type[] types = asm.GetTypes().Where(x => x.IsClass).Where(x => !x.GetInterfaces().Contains(typeof(IIgnoreSingleton))).ToArray();
            foreach (Type presenter in types)
            {
                // Only the immediate base type is compared, so a class deriving from a subclass of
                // BasePresenter<> is not returned.
                if (presenter.BaseType == null) continue;
                if (!presenter.BaseType.IsGenericType) continue;
                if (presenter.BaseType.GetGenericTypeDefinition() == typeof(BasePresenter<>))
                    result.Add(presenter);
            }
            return result.ToArray();
        }

        public static Dictionary<Type, Type> Controls(System.Reflection.Assembly asm)
        {
            var dict = new Dictionary<Type, Type>();
            Type[] types = asm.GetTypes().Where(x => x.IsClass).Where(x => !x.GetInterfaces().Contains(typeof(IIgnoreSingleton))).ToArray();
            foreach (Type control in types)
            {
                // Candidates are the class's interfaces that themselves extend IView, weighted by
                // how many interfaces they inherit; e.g. with IMainView : IBaseView and IBaseView
                // : IView, IMainView counts 2 and IBaseView 1, so IMainView is chosen. Ties go to
                // the first in GetInterfaces order.
                var parents = control.GetInterfaces().Where(x => x.GetInterfaces().Contains(typeof(IView))).Select(x => new CountedValue<Type, int>(x, x.GetInterfaces().Length));
                if (parents.Any())
                {
                    int maxParents = parents.Max(x => x.Count);
                    dict.Add(control, parents.First(x => x.Count == maxParents).Value);
                }
            }
            return dict;
        }
    }
}
