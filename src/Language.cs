/*
 * Fills the game's UI text in Russian or English, depending on the string saved under the
 * "Language" preference key. Labels wired in the Inspector as Text arrays get their text set
 * directly. The static string arrays hold messages that other classes read by index. Start runs
 * the fill once when the component starts, and RU and UK save a new choice, refill everything and
 * then announce the change through FullMenu.BHelper. Any value other than "RU" or "UK" leaves
 * every label and static entry as it was.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Language : MonoBehaviour {

	/// <summary>
	/// Static message tables shared with other classes. They hold null until Words has run once
	/// with a recognised language. Each language branch overwrites the same indices, so a switch
	/// replaces every entry. Each size must stay at least one more than the highest index Words
	/// writes into it.
	/// </summary>
	public static string[] TShopItem = new string[7];
	public static string[] TShopHelper = new string[8];
	public static string[] TGameCompany = new string[4];
	public static string[] TGameMain = new string[2];
	/// <summary>
	/// Short status messages. Index 7 is the one RU and UK show after a switch, so it must be
	/// filled in both branches.
	/// </summary>
	public static string[] BHelperText = new string[23];




	/// <summary>
	/// Labels wired in the Inspector. Words writes fixed indices, so each array needs at least this
	/// many elements: TRegistration 8, TSelectLevel 3, TBattle 11, TShop 13, TStats 5, TSetting 9,
	/// TAbout 9, TMenu 5. A shorter array throws IndexOutOfRangeException partway through, and the
	/// labels after that point stay in their old language.
	/// </summary>
	public Text[] TRegistration;
	public Text[] TSelectLevel;

	public Text[] TBattle;
	public Text[] TShop;
	public Text[] TStats;
	public Text[] TSetting;
	public Text[] TMenu;
	public Text[] TAbout;

	/// <summary>
	/// Applies the saved language when the component starts, so the labels match the choice kept
	/// from an earlier session.
	/// </summary>
	void Start () {
	
		Words();
	}

	/// <summary>
	/// Saves Russian as the preference and refills all text before calling FullMenu.BHelper. That
	/// way the confirmation is read from BHelperText after it already holds the Russian wording;
	/// reversing the two calls would show the previous language.
	/// </summary>
	public void RU () {

		PlayerPrefs.SetString("Language", "RU");
		Words();
		FullMenu.BHelper(BHelperText[7]);
	}

	/// <summary>
	/// Same sequence as RU, for English. The stored code is "UK", which is the value Words tests
	/// for.
	/// </summary>
	public void UK () {

		PlayerPrefs.SetString("Language", "UK");
		Words();
		FullMenu.BHelper(BHelperText[7]);
	}

	/// <summary>
	/// Compares the saved preference with two exact, case-sensitive codes in separate if blocks. At
	/// most one can match, and nothing is written for any other value, including when no preference
	/// has been saved yet.
	/// </summary>
	void Words () {
		
		if (PlayerPrefs.GetString("Language") == "RU")  {
			TRegistration[0].text = "Добро пожаловать :)";
			TRegistration[1].text = "Пожалуйста, введите имя пользователя:";
			TRegistration[2].text = "Имя пользователя...";
			TRegistration[3].text = "Выберите команду";
			TRegistration[4].text = "Продолжить...";
			TRegistration[5].text = "Я принимаю соглашение о Обработке персональных данных";
			TRegistration[6].text = "Personalize Your Ad Experience";
			TRegistration[7].text = "Это приложение персонализирует ваш рекламный опыт с помощью *AD. AD и его партнеры могут собирать и обрабатывать персональные данные, такие как идентификаторы устройств, данные о местонахождении и другие демографические данные и данные об интересах, чтобы предоставить рекламный опыт специально для вас. Согласившись с этим улучшенным рекламным интерфейсом, вы увидите рекламу, которая, актуальна для вас.";

			TSelectLevel[0].text = "Режимы";
			TSelectLevel[1].text = "Бесконечность"; 
			TSelectLevel[2].text = "Кампания";

			TBattle[0].text = "Битва";
			TBattle[1].text = "Кубы";
			TBattle[2].text = "'Кампания'";
			TBattle[3].text = "Шары";
			TBattle[4].text = "Рейтинг игроков";

			TBattle[5].text = "Помощь";
			TBattle[6].text = "'Кампания'\nПолучая 'сердечки', вы увеличиваете очки команде.";
			TBattle[7].text = "'Бесконечность'\nСтарайтесь проходить больше метров, так вы добавляете очки вашей команды.";
			TBattle[8].text = "Когда битва закончится, вы получите награду взависимости от места в рейтинге, удачи! :)";
			TBattle[9].text = "Загрузка...";
			TBattle[10].text = "Никнейм";


			TShop[0].text = "Скины";
			TShop[1].text = "Жизни";
			TShop[2].text = "Следы";
			TShop[3].text = "Скоро...";

			TShop[4].text = "Информация";
			TShop[5].text = "Название:";
			TShop[6].text = "Цена:";
			TShop[7].text = "Описание:";

			TShop[8].text = "Купить монеты";
			TShop[9].text = "Конвертировать";
			TShop[10].text = "Обменять";
			TShop[11].text = "Дополнительные предметы";
			TShop[12].text = "Монеты";


			TShopItem[0] = "Добавляет +1 дополнительную жизнь";
			TShopItem[1] = "Добавляет линию за игроком";
			TShopItem[2] = "Изменяет цвет персонажа";
			TShopItem[3] = "Куплено";
			TShopItem[4] = "Купить";
			TShopItem[5] = "Активировать";

			// Several shop messages begin or end with a space or an opening parenthesis because
			// they are only fragments of a sentence. Keep those edges when changing the wording,
			// or the joined text will run together.
			TShopHelper[0] = "Недостаточно денег, нужно ещё (";
			TShopHelper[1] = "Успешная покупка:) Вы купили ";
			TShopHelper[2] = "Выберите предмет для покупки";
			TShopHelper[3] = "Для открытия нужно купить ";
			TShopHelper[4] = " активирован!";
			TShopHelper[5] = "Вы уже приобрели ";
			TShopHelper[6] = "Обмен произведен, вы получили: ";	
		
			TGameMain[0] = "Вы дошли до 'конечной точки' ^_^";
			// The user name is read from PlayerPrefs at the moment Words runs, not when the
			// message is shown. A name saved later appears only after the next Start or language
			// switch.
			TGameMain[1] = "Поздравляем, " + PlayerPrefs.GetString("UserName") + ", Вы дошли до конца." + 
				"\nТеперь нужно подождать следующего обновления для дальнейшего прохождения:)" +
				"\nА пока держите промокод:EndMap" +
				"\n\nP.S. Активировать его можно в настройках:)";

			// CurrentMap is shown plus one: a stored 0 reads as level 1, and a stored 4 as level
			// 5. The number is fixed into the string when Words runs, so it goes stale if
			// CurrentMap changes before the next refill.
			TGameCompany[0] = "Поздравляем, " + (1 + PlayerPrefs.GetInt("CurrentMap")) + " уровень пройден:)";
			TGameCompany[1] = "Вы получили за прохождения:";
			TGameCompany[2] = "Повторно прошли " + (1 + PlayerPrefs.GetInt("CurrentMap")) + " уровень!";
			TGameCompany[3] = "Вы прошли на такой же результат или хуже!" +
				"\nПостарайтесь пройти лучше, или проходите другие уровни:)";


			TStats[0].text = "Статистика";
			TStats[1].text = "Имя";
			TStats[2].text = "Золото:";
			TStats[3].text = "Алмазы:";
			TStats[4].text = "Смерть:";

			TSetting[0].text = "Язык";
			TSetting[1].text = "Тени";
			TSetting[2].text = "Включить"; 
			TSetting[3].text = "Выключить"; 
			TSetting[4].text = "Вы играли";
			TSetting[5].text = "Промокод";
			TSetting[6].text = "Введите промокод...";
			TSetting[7].text = "Активировать";
			TSetting[8].text = "Создатели";

			TAbout[0].text = "Издатель/Разр.";
			TAbout[1].text = "Example Studio";
			TAbout[2].text = "Разработчики";
			TAbout[3].text = "Иван Петров\n'dev_one'";
			TAbout[4].text = "Пётр Сидоров\n'dev_two'"; 

			TAbout[5].text = "ASO&PR";
			TAbout[6].text = "promo.example";

			TAbout[7].text = "Весь текст";
			TAbout[8].text = "Анна К. 'writer'"; 

			TMenu[0].text = "Меню";
			TMenu[1].text = "Награда";
			// Appends Application.version, so the label follows each build without this text being
			// edited.
			TMenu[2].text = "Версия:" + Application.version;
			TMenu[3].text = "мин.";
			TMenu[4].text = "Загрузка данных...";


			// Callers pick these messages by number only, so each index must mean the same thing
			// in both languages.
			BHelperText[0] = "Введите имя!"; 
			BHelperText[1] = "Минимум 3 символа!";
			BHelperText[2] = "Выбирите команду!";
			BHelperText[3] = "Добро пожаловать, ";
			BHelperText[4] = "Пройдите предыдущий уровень.";
			BHelperText[5] = "Включите интернет, чтобы войти в битву.";
			BHelperText[6] = "Нажмите ещё раз, чтобы подтвердить!";
			BHelperText[7] = "Язык изменен:)";
			BHelperText[8] = "Тени выключены!";
			BHelperText[9] = "Тени включены!";
			BHelperText[10] = "Промокод активирован:) *";
			BHelperText[11] = "Ваша команда 'Кубы'";
			BHelperText[12] = "Ваша команда 'Шары'";
			BHelperText[13] = "Пройдите хотябы одну игру чтобы попасть в рейтинг!";
			BHelperText[14] = "Пропал интернет, проверьте подключание...";
			BHelperText[15] = "Загрузка данных, подождите...";
			BHelperText[16] = "Промокод уже был активирован:(";
			BHelperText[17] = "Неверный промокод!";
			BHelperText[18] = "Обновление рейтинга, подождите...";
			BHelperText[19] = "Рейтинг обновлен:)";
			BHelperText[20] = "Значение должно быть больше 0";
			BHelperText[21] = "Вы получили ";
			BHelperText[22] = "Досмотрите видео, чтобы получить награду!";
			
		}

		// English branch. It must write exactly the same indices as the Russian one; otherwise,
		// after switching from Russian, some slots would keep Russian text.
		if (PlayerPrefs.GetString("Language") == "UK")  {
			TRegistration[0].text = "Welcome :)";
			TRegistration[1].text = "Please enter your username";
			TRegistration[2].text = "Username...";
			TRegistration[3].text = "Choose a team";
			TRegistration[4].text = "Continue...";
			TRegistration[5].text = "I accept the agreement of\npersonal data processed";
			TRegistration[6].text = "Personalize Your Ad Experience";
			TRegistration[7].text = "This app personalizes your advertising experience with *AD. AD and its partners may collect and process personal data, such as device identifiers, location data and other demographic data and interest data, to provide advertising experience specifically for you. Agreeing with this improved advertising interface, you will see an advertisement that is relevant to you.";

			TSelectLevel[0].text = "Modes";
			TSelectLevel[1].text = "Infinite"; 
			TSelectLevel[2].text = "Company";

			TBattle[0].text = "Battle";
			TBattle[1].text = "Cubes";
			TBattle[2].text = "'Company'";
			TBattle[3].text = "Balls";
			TBattle[4].text = "Rating";

			TBattle[5].text = "Help";
			TBattle[6].text = "'Company'\nWhen receiving the 'hearts', you increase the points the team.";
			TBattle[7].text = "'Infinite'\nСтарайтесь проходить больше метров, так вы добавите очки вашей команды.";
			TBattle[8].text = "When the battle is over, you will receive a reward depending on the place in the ranking, good luck! :)";
			TBattle[9].text = "Loading...";
			TBattle[10].text = "Nickname";

			TShop[0].text = "Skins";
			TShop[1].text = "Life";
			TShop[2].text = "Traces";
			TShop[3].text = "Soon...";

			TShop[4].text = "Info";
			TShop[5].text = "Title:";
			TShop[6].text = "Price:";
			TShop[7].text = "Description:";

			TShop[8].text = "Buy coins";
			TShop[9].text = "Convert";
			TShop[10].text = "Exchange";
			TShop[11].text = "Additional items";
			TShop[12].text = "Coins";


			TShopItem[0] = "Adds +1 extra life";
			TShopItem[1] = "Adds line after player";
			TShopItem[2] = "Changes character color";
			TShopItem[3] = "Purchased";
			TShopItem[4] = "Buy";
			TShopItem[5] = "Activate";

			TShopHelper[0] = "Not enough money, need more (";
			TShopHelper[1] = "Successful purchase :) You bought ";
			TShopHelper[2] = "Choose an item to buy";
			TShopHelper[3] = "To open you need to buy ";
			TShopHelper[4] = " activated!";
			TShopHelper[5] = "You have already purchased ";
			TShopHelper[6] = "Exchange made, you received: ";	

			TGameMain[0] = "You have reached the 'end point' ^_^";
			// Built like the Russian version, with UserName read at fill time.
			TGameMain[1] = "Congratulations, " + PlayerPrefs.GetString("UserName") + ", You've reached the end." +
				"\nNow you need to wait for the next update for further passage.:)" +
				"\nKeep a promo code:EndMap" +
				"\n\nP.S. You can activate it in the settings:)";

			// Same CurrentMap plus one as in the Russian branch.
			TGameCompany[0] = "Congratulations, level " + (1 + PlayerPrefs.GetInt("CurrentMap")) + " is passed:)";
			TGameCompany[1] = "You win:";
			TGameCompany[2] = "Level " + (1 + PlayerPrefs.GetInt("CurrentMap")) + " re-passed!";
			TGameCompany[3] = "You have gone to the same result or worse!" +
				"\nTry better, or go through other levels :)";


			TStats[0].text = "Statistics";
			TStats[1].text = "Username";
			TStats[2].text = "Gold:";
			TStats[3].text = "Diamonds:";
			TStats[4].text = "Dead:";

			TSetting[0].text = "Language";
			TSetting[1].text = "Shadows";
			TSetting[2].text = "Switch On"; 
			TSetting[3].text = "Switch Off"; 
			TSetting[4].text = "You've played";
			TSetting[5].text = "Promo code";
			TSetting[6].text = "Enter promo code...";
			TSetting[7].text = "Activate";
			TSetting[8].text = "Creators";

			TAbout[0].text = "Publisher/Dev.";
			TAbout[1].text = "Example Studio";
			TAbout[2].text = "Developers";
			TAbout[3].text = "Ivan Petrov\n'dev_one'";
			TAbout[4].text = "Petr Sidorov\n'dev_two'"; 

			TAbout[5].text = "ASO&PR";
			TAbout[6].text = "promo.example";

			TAbout[7].text = "Text";
			TAbout[8].text = "Anna K. 'writer'"; 

			TMenu[0].text = "Menu";
			TMenu[1].text = "Reward";
			TMenu[2].text = "Version:" + Application.version;
			TMenu[3].text = "min.";
			TMenu[4].text = "Loading data...";


			BHelperText[0] = "Enter name!"; 
			BHelperText[1] = "At least 3 symbols!";
			BHelperText[2] = "Choose a team!";
			BHelperText[3] = "Welcome, ";
			BHelperText[4] = "Complete the previous level.";
			BHelperText[5] = "Turn on the Internet to enter the battle.";
			BHelperText[6] = "Click again to confirm!";
			BHelperText[7] = "Language changed:)";
			BHelperText[8] = "Shadows off!";
			BHelperText[9] = "Shadows on!";
			BHelperText[10] = "Promo code activated :) *";
			BHelperText[11] = "Your team 'Cubes'";
			BHelperText[12] = "Your team 'Balls'";
			BHelperText[13] = "Win at least one game to get into the rating!";
			BHelperText[14] = "Lost the Internet, check the connection ...";
			BHelperText[15] = "Loading data, please wait ...";
			BHelperText[16] = "Promo code has already been activated: (";
			BHelperText[17] = "Invalid promo code!";
			BHelperText[18] = "Updating the rating, wait ...";
			BHelperText[19] = "Rating updated :)";
			BHelperText[20] = "Value must be greater than 0";
			BHelperText[21] = "Your reward ";
			BHelperText[22] = "Do not close advertising to get a reward!";
		}
	}


}
