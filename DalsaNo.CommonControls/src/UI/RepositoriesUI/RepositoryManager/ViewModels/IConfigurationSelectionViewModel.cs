using DalsaNo.Wpf.Extensions.Base;
using System;
using System.Collections.Generic;

namespace DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels
{
    /// <summary>
    /// Содержит методы и свойства для работы с окном
    /// выбора и текущей конфигурации для <typeparamref name="T"/>
    /// </summary>
    /// <typeparam name="T">Тип реализующий IConfiguration</typeparam>
    public interface IConfigurationSelectionViewModel<T>
    {
        /// <summary>
        /// Срабатывает для закрытия формы
        /// </summary>
        event Action<bool> Close;

        /// <summary>
        /// Получаем/Устанавливаем все конфигурации 
        /// </summary>
        List<T> AvailableConfigurations { get; set; }

        /// <summary>
        /// Получаем/Устанавливаем текущую конфигурацию
        /// </summary>
        T CurrentConfig { get; set; }

        /// <summary>
        /// Команда для закрытия окна
        /// признаком является тот факт, что загруженная конфигурация
        /// совпадает с полученной
        /// </summary>
        RelayCommandWithRS OkCommand { get; }

        /// <summary>
        /// Команда закрывает окно без действия
        /// </summary>
        RelayCommandWithRS CloseCommand { get; }

        /// <summary>
        /// Вызывается при загрузке окна
        /// </summary>
        void ViewLoaded();

        /// <summary>
        /// Может ли быть закрыто окно
        /// </summary>
        bool CanClose(object parameter);

        /// <summary>
        /// Закрывает окно путем вызова соответсвующего события
        /// </summary>
        /// <param name="result">true - конфигурация загружена</param>
        void CloseView(bool result);
    }
}
