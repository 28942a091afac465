/*
 * The built-in specification loader of a transmitter's model: SpecificationLoader for the models
 * 300, 305 and 390, SpecificationLoaderM370 for a 370, and for a 360 SpecificationLoaderM360_T10 when
 * its submodel (the code at register 0x44C) is M360T10Submodel, else SpecificationLoaderM360_T1.
 */
namespace ModbusSolution.App
{
    using System;
    using System.Collections.Generic;
    using ModbusSolution.Model.VariableModel;

    /// <summary>
    /// Bundles the static members of one model's specification loader as delegates, so callers load
    /// and fetch lists the same way whatever the model is.
    /// </summary>
    internal sealed class Loader
    {
        /// <summary>
        /// The submodel code of a model 360 T10; every other 360 is a T1.
        /// </summary>
        public const ushort M360T10Submodel = 19;

        /// <summary>
        /// Runs the loader's LoadVariables and then its LoadEnumerations, in that order.
        /// </summary>
        public Action Load;

        /// <summary>
        /// The string argument is passed straight to the chosen loader's LoadFactoryVariables;
        /// LoadFactoryEnumerations below takes its own string the same way.
        /// </summary>
        public Action<string> LoadFactoryVariables;

        public Action<string> LoadFactoryEnumerations;

        /// <summary>
        /// A Func rather than a stored list: each call reads the loader's static property at that
        /// moment, so calling it after Load returns what Load filled in, not what was there when
        /// the Loader was built.
        /// </summary>
        public Func<List<Variable>> Variables;

        public Func<List<Enumeration>> Enumerations;

        public Func<List<Variable>> FactoryVariables;

        public Func<List<Enumeration>> FactoryEnumerations;

        /// <summary>
        /// Checks the model in a fixed order: 370 first, then 360 with submodel 19, then any other
        /// 360, and any other model falls through to SpecificationLoader. The submodel test must
        /// stay before the plain 360 test, or every 360 would get the T1 loader. For example Model
        /// 360 with Submodel 19 gets SpecificationLoaderM360_T10, Model 360 with Submodel 5 gets
        /// SpecificationLoaderM360_T1, and Model 300 gets SpecificationLoader.
        /// </summary>
        public static Loader Of(Transmitter transmitter)
        {
            if (transmitter.Model == 370)
            {
                // The two factory loaders are bound as method groups, while the lists are wrapped
                // in lambdas so they are read late.
                return new Loader
                {
                    Load = () => { SpecificationLoaderM370.LoadVariables(); SpecificationLoaderM370.LoadEnumerations(); },
                    LoadFactoryVariables = SpecificationLoaderM370.LoadFactoryVariables,
                    LoadFactoryEnumerations = SpecificationLoaderM370.LoadFactoryEnumerations,
                    Variables = () => SpecificationLoaderM370.Variables,
                    Enumerations = () => SpecificationLoaderM370.Enumerations,
                    FactoryVariables = () => SpecificationLoaderM370.FactoryVariables,
                    FactoryEnumerations = () => SpecificationLoaderM370.FactoryEnumerations,
                };
            }

            if (transmitter.Model == 360 && transmitter.Submodel == M360T10Submodel)
            {
                return new Loader
                {
                    Load = () => { SpecificationLoaderM360_T10.LoadVariables(); SpecificationLoaderM360_T10.LoadEnumerations(); },
                    LoadFactoryVariables = SpecificationLoaderM360_T10.LoadFactoryVariables,
                    LoadFactoryEnumerations = SpecificationLoaderM360_T10.LoadFactoryEnumerations,
                    Variables = () => SpecificationLoaderM360_T10.Variables,
                    Enumerations = () => SpecificationLoaderM360_T10.Enumerations,
                    FactoryVariables = () => SpecificationLoaderM360_T10.FactoryVariables,
                    FactoryEnumerations = () => SpecificationLoaderM360_T10.FactoryEnumerations,
                };
            }

            if (transmitter.Model == 360)
            {
                return new Loader
                {
                    Load = () => { SpecificationLoaderM360_T1.LoadVariables(); SpecificationLoaderM360_T1.LoadEnumerations(); },
                    LoadFactoryVariables = SpecificationLoaderM360_T1.LoadFactoryVariables,
                    LoadFactoryEnumerations = SpecificationLoaderM360_T1.LoadFactoryEnumerations,
                    Variables = () => SpecificationLoaderM360_T1.Variables,
                    Enumerations = () => SpecificationLoaderM360_T1.Enumerations,
                    FactoryVariables = () => SpecificationLoaderM360_T1.FactoryVariables,
                    FactoryEnumerations = () => SpecificationLoaderM360_T1.FactoryEnumerations,
                };
            }

            // Reached by every model other than 370 and 360.
            return new Loader
            {
                Load = () => { SpecificationLoader.LoadVariables(); SpecificationLoader.LoadEnumerations(); },
                LoadFactoryVariables = SpecificationLoader.LoadFactoryVariables,
                LoadFactoryEnumerations = SpecificationLoader.LoadFactoryEnumerations,
                Variables = () => SpecificationLoader.Variables,
                Enumerations = () => SpecificationLoader.Enumerations,
                FactoryVariables = () => SpecificationLoader.FactoryVariables,
                FactoryEnumerations = () => SpecificationLoader.FactoryEnumerations,
            };
        }
    }
}
