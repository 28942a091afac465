namespace ModbusSolution.Model.VariableModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using ModbusSolution.CrosscuttingConcerns;

    /// <summary>
    /// Менеджер датчиков: поиск датчиков на линии и выбор одного из них.
    /// </summary>
    public interface ITransmitterManager
    {
        event ProgressChangedEventHandler ProgressChanged;
        event EventHandler SearchingFinished;
        event EventHandler SearchingTransmittersStarted;
        event EventHandler TransmitterSelected;
        event EventHandler TransmitterUnSelected;
        /// <summary>
        /// The sender is the manager and the event argument is the Transmitter found.
        /// </summary>
        event EventHandler TransmitterFound;

        IEnumerable<Transmitter> ConnectedTransmitters { get; }

        Transmitter SelectedTransmitter { get; set; }

        Settings Settings { get; }

        uint PollingPeriod { get; set; }

        void StartSearchTransmitters(CancellationToken token);

        void RaiseTransmitterSelectedEvent();

        void ConfigureComPortSpeed();

        void RaiseTransmitterUnSelectedEvent();

        string GetSettingParity();
    }
}
