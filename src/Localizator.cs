/*
 * Holds a static table of UI strings, keyed by language and then by string key. activeLanguage
 * picks which inner table GetTextValue reads, and StartUI sets it from the system language at
 * Awake. Both lookups log to the console and return an empty string when a language or key is
 * missing, rather than throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

 public class Localizator
    {
        /// <summary>
        /// Defaults to English, so any lookup made before something sets the language reads the
        /// English table.
        /// </summary>
        public static Language activeLanguage = Language.ENGLISH;
		/// <summary>
		/// Both tables hold the same 27 keys. A key added to only one of them comes back empty when
		/// the other language is active. Texts containing {0} are returned with the placeholder
		/// intact for the caller to fill, for example with a coin count or a remaining time.
		/// </summary>
		private static Dictionary<Language, Dictionary<string, string>> _localizedTexts = new Dictionary<Language, Dictionary<string, string>>()
		{
			{
				Language.RUSSIAN,
				new Dictionary<string, string>()
				{
								{"start", "СТАРТ"},
								{"more", "БОЛЬШЕ ИГР"},
								{"ads", "Посмотреть рекламу, чтобы получить {0} монет?"},
								{ "ads_coin_double", "Посмотреть рекламу, чтобы собирать в 2 раза больше монет?"},
								{"ads_coin", "Посмотреть рекламу, чтобы удвоить монеты?"},
								{ "ads_gas", "Посмотреть рекламу, чтобы заполнить полбака?"},
								{ "ads_end_game", "Слишком мало топлива! До заполнения бака {0}. Посмотреть рекламу, чтобы заполнить полбака?"},
								{ "yes", "ДА"},
								{ "no", "НЕТ"},
								{ "rate_text", "Классно покатался, а как ты оценишь игру?"},
								{ "cancel", "ОТМЕНА"},
								{ "rating", "ОЦЕНИТЬ"},
								{ "later", "ПОЗЖЕ"},
								{ "ask_comment", "Будем рады получить твой комментарий:"},
								{ "send", "ОТПРАВИТЬ"},
								{ "back", "НАЗАД"},
								{ "play", "ИГРАТЬ"},
								{ "connecting_no_load", "Реклама загружается, попробуй позже"},
								{ "message_no_money", "Заработай больше монет, чтобы поехать на этой машине!"},
								{ "message_low_q", "Низкое качество объекта. Найди более контрастный объект!"},
								{ "namecar0", "Green Key Car"},
								{ "namecar1", "Lamba Toreador"},
								{ "namecar2", "GMG Track"},
								{ "tutor_title", "Инструкция"},
								{ "tutor1", "Выбери объект"},
								{ "tutor2", "Он должен быть параллелен телефону"},
								{ "tutor3", "Нажми на фото и играй!"}
				}
			}
			,
			{
				Language.ENGLISH,
				new Dictionary<string, string>()
				{
								{"start", "START"},
								{"more", "MORE GAMES"},
								{"ads", "Watch an ad to get {0} coins?"},
								{ "ads_coin_double", "Watch an ad to get twice as much coins?"},
								{"ads_coin", "Watch an ad to double the coins?"},
								{ "ads_gas", "Watch an ad to fill a half of the tank?"},
								{ "ads_end_game", "Not enough fuel! {0} until filling the back. Watch an ad to fill a half of the tank?"},
								{ "yes", "YES"},
								{ "no", "NO"},
								{ "rate_text", "You drive so cool, and how will you rate the game?"},
								{ "cancel", "CANCEL"},
								{ "rating", "RATE"},
								{ "later", "LATER"},
								{ "ask_comment", "We will be glad to receive your comment:"},
								{ "send", "SEND"},
								{ "back", "BACK"},
								{ "play", "PLAY"},
								{ "connecting_no_load", "Video is loading, please try again later"},
								{ "message_no_money", "Get more coins to drive this car!"},
								{ "message_low_q", "Low object quality. Please find a more contrast object!"},
								{ "namecar0", "Green Key Car"},
								{ "namecar1", "Lamba Toreador"},
								{ "namecar2", "GMG Track"},
								{ "tutor_title", "Tutorial"},
								{ "tutor1", "Choose an object"},
								{ "tutor2", "It should be parallel with the phone"},
								{ "tutor3", "Tap the photo and play!"}
				}
			}
		};
		
        public static string GetTextValue(string key)
        {
            // The empty string is the fallback. A missing language or key throws inside the try;
            // the exception is caught and logged with its stack trace and the key, and the empty
            // text is returned.
            string localizedText = string.Empty;

            try
            {
                localizedText = _localizedTexts[activeLanguage][key];
            }
            catch (Exception e)
            {
				Debug.Log(e.StackTrace + "__ key = " + key);
            }

            return localizedText;
        }

        /// <summary>
        /// Получить текст конкретного языка по ключу.
        /// </summary>
        public static string GetTextValueForLanguage(string key, Language language)
        {
            // Performs the same lookup for an explicit language and leaves activeLanguage
            // unchanged. Its failure log does not include the key.
            string localizedText = string.Empty;

            try
            {
                localizedText = _localizedTexts[language][key];
            }
            catch (Exception e)
            {
				Debug.Log(e.StackTrace);
            }

            return localizedText;
        }
    }
